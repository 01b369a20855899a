/*
 * Sets up and runs a round of play. On enter it resets the in-game data and carries the saved best
 * score over. It then starts the play timer, shows the in-game UI, switches to the play audio
 * snapshot and fires the play event. Each update advances the play time.
 */
using UnityEngine;

public class cMainState_Game : cState<cMainManager>
{
    //  -----------------------------------------------

    public cMainState_Game(cMainManager inParent) : base(inParent)
    {
    }

    //  -----------------------------------------------

    public override void OnEnter()
    {        
        cInGameInfoData.Initialize();
        cInGameInfoData.SetBestScore(cUserInfoData.GetBestScore());
        cSingleton<cGameManager>.Instance.InitGamePlayTime();

        cUI_Main ui = cMonoSingleton<cUIManager_Game>.Instance.GetUI<cUI_Main>(eUIKey.MAIN);        
        ui.OpenInGameUI();

        cSingleton<cSoundManager>.Instance.ChangeAudioSnapshot(eAUDIO_SNAPSHOT_TYPE.PLAY);
        cSingleton<cCustomEventManager>.Instance.GamePlay_Play();
    }

    public override void OnExit()
    {        
    }

    public override void OnUpdate()
    {
        cSingleton<cGameManager>.Instance.GamePlayTimeUpdate();
    }
}
