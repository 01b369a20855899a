/*
 * Puts the game back in the lobby. It opens the main UI, resets the keeper and the ball, and
 * returns the game to INPUT. It keeps the lobby music running and switches to the lobby audio
 * snapshot.
 */
using UnityEngine;

public class cMainState_Lobby : cState<cMainManager>
{
    //  -----------------------------------------------

    public cMainState_Lobby(cMainManager inParent) : base(inParent)
    {
    }

    //  -----------------------------------------------

    public override void OnEnter()
    {
        cUI_Main ui = cMonoSingleton<cUIManager_Game>.Instance.OpenUI<cUI_Main>(eUIKey.MAIN);
        ui.OpenMainUI();

        cMonoSingleton<cKeeperManager>.Instance.ResetKeeper();
        cMonoSingleton<cBallManager>.Instance.ResetBall(eDIRECTION_TYPE.NONE);
        
        cSingleton<cGameManager>.Instance.ChangeState(eGAME_STATE.INPUT);

        // Each track starts only if it is not already playing, so coming back to the lobby does
        // not restart it.
        if (AudioController.IsPlaying("BGM_Game_1") == false)
        {
            AudioController.Play("BGM_Game_1");
        }

        if (AudioController.IsPlaying("SFX_Ambience") == false)
        {
            AudioController.Play("SFX_Ambience");
        }

        cSingleton<cSoundManager>.Instance.ChangeAudioSnapshot(eAUDIO_SNAPSHOT_TYPE.LOBBY);

        // The ranking opens by itself once, and only for a logged-in user: the in-memory flag is
        // cleared and a 1 is saved in PlayerPrefs.
        if (cSingleton<cGamebaseManager>.Instance.IsLogin() == true &&
            cInGameInfoData.IsFirstRankOpen() == true)
        {
            cSingleton<cGameManager>.Instance.OpenRanking(true);
            cInGameInfoData.SetFirstRankOpen(false);
            PlayerPrefs.SetInt(cSaveDataKey.FIRST_RANK_OPEN, 1);
        }

        cSingleton<cCustomEventManager>.Instance.GamePlay_InLobby();
    }

    public override void OnExit()
    {        
    }    
}
