/*
 * Owns the AudioController instance and the mixer snapshots that switch the audio mix, and keeps
 * the BGM and SFX volumes in step across user data, the encrypted save store and AudioController
 * categories. Initialize must run before ChangeAudioSnapshot or Destroy, because both read the
 * snapshot array it creates. The volume setters write the in-memory value, save it, then apply it.
 * SetSoundSetting only reapplies the values already held in user data.
 */
using UnityEngine;
using UnityEngine.Audio;


/// <summary>
/// 사운드 매니저(싱글톤)
/// </summary>
public class cSoundManager : cSingleton<cSoundManager>
{
    // [변수]: 오디오 컨트롤러 오브젝트
    private GameObject _audioControllerObject;
    // [변수]: 오디오 스냅 샷 배열
    private AudioMixerSnapshot[] _audioSnapshotArray;


    /// <summary>
    /// 생성자
    /// </summary>
    public cSoundManager() { }


    /// <summary>
    /// 초기화
    /// </summary>
    public void Initialize()
    {
        // Created once; the null check keeps repeated Initialize calls from spawning a second
        // controller.
        if (_audioControllerObject == null)
        {
            _audioControllerObject = cResourceManager.Instantiate("Sound/AudioController");
            _audioControllerObject.name = "AudioController";
        }
        if (_audioSnapshotArray == null) { _audioSnapshotArray = new AudioMixerSnapshot[(int)eAUDIO_SNAPSHOT_TYPE.MAX]; }


        AudioCategory tmpAudioCategory = AudioController.GetCategory("BGM");

        // Both snapshots come from the mixer behind the BGM category. FindSnapshot yields null for
        // a missing name, which ChangeAudioSnapshot then ignores.
        _audioSnapshotArray[(int)eAUDIO_SNAPSHOT_TYPE.LOBBY]    = tmpAudioCategory.GetAudioMixerGroup().audioMixer.FindSnapshot("Lobby");
        _audioSnapshotArray[(int)eAUDIO_SNAPSHOT_TYPE.PLAY]     = tmpAudioCategory.GetAudioMixerGroup().audioMixer.FindSnapshot("Play");
    }


    #region 오디오 스냅 샷


    /// <summary>
    /// 오디오 스냅 샷 체인지
    /// </summary>
    /// <param name="inSnapshotType">스냅 샷 타입</param>
    public void ChangeAudioSnapshot(eAUDIO_SNAPSHOT_TYPE inSnapshotType)
    {
        AudioMixerSnapshot tmpSnapshot = _audioSnapshotArray[(int)inSnapshotType];

        // Covers slots never filled by Initialize as well as snapshot names the mixer did not
        // contain.
        if(tmpSnapshot == null) { return; }


        // A 0.01 second transition makes the switch effectively immediate.
        tmpSnapshot.TransitionTo(0.01f);
    }
    

    #endregion

    #region 볼륨


    /// <summary>
    /// 사운드 볼륨 세팅
    /// </summary>
    public void SetSoundSetting()
    {
        // Reapplies volumes that cSaveDataManager.Load placed in user data, defaulting to 1.0 when
        // nothing was saved.
        AudioController.SetCategoryVolume("BGM", cUserInfoData.GetSoundBGM());
        AudioController.SetCategoryVolume("SFX", cUserInfoData.GetSoundSFX());
    }



    /// <summary>
    /// 카테고리 볼륨 변경 (BGM)
    /// </summary>
    /// <param name="inVolume">볼륨</param>
    public void SetVolumeBGM(float inVolume)
    {
        // The in-memory value is updated first so a later SetSoundSetting applies the same volume.
        cUserInfoData.SetSoundBGM(inVolume);

        // Saved with AES_256 so cSaveDataManager.Load decrypts it back into the BGM volume on the
        // next start.
        cSingleton<cSaveDataManager>.Instance.SaveData(cSaveDataKey.SOUND_BGM, inVolume, eSECURITY_TYPE.AES_256);

        AudioController.SetCategoryVolume("BGM", inVolume);
    }
    /// <summary>
    /// 카테고리 볼륨 변경 (SFX)
    /// </summary>
    /// <param name="inVolume">볼륨</param>
    public void SetVolumeSFX(float inVolume)
    {
        cUserInfoData.SetSoundSFX(inVolume);

        cSingleton<cSaveDataManager>.Instance.SaveData(cSaveDataKey.SOUND_SFX, inVolume, eSECURITY_TYPE.AES_256);

        AudioController.SetCategoryVolume("SFX", inVolume);
    }


    #endregion

    /// <summary>
    /// 파괴
    /// </summary>
    public void Destroy()
    {
        for(int i = 0; i < _audioSnapshotArray.Length; i++)
        {
            _audioSnapshotArray[i] = null;
        }
        _audioSnapshotArray = null;

        if (_audioControllerObject != null)
        {
            GameObject.Destroy(_audioControllerObject);
            _audioControllerObject = null;
        }
    }
}
