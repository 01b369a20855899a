/*
 * Keeps one scene manager alive across scene loads and records the current and previous scene IDs.
 * It loads each scene by its enum member's name, so every eSceneID name must match a scene in the
 * build. It also holds the active cSceneBase, which scenes register through SetCurScene.
 */
using System;
using UnityEngine.SceneManagement;

public class cSceneManager : cMonoSingleton<cSceneManager>
{
	private eSceneID _curSceneID;
	private eSceneID _prevSceneID;
	private cSceneBase _curScene;

	protected override void Awake()
	{
		base.Awake();
		DontDestroyOnLoad(gameObject);
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
	}

	public void ChangeScene(eSceneID inSceneID, LoadSceneMode inLoadSceneMode = LoadSceneMode.Single)
    {
		_prevSceneID = _curSceneID;
		_curSceneID = inSceneID;
		// A repeat request for the current non-NONE scene skips the load, but the previous ID has
		// already been set equal to it.
		if (_curSceneID != eSceneID.NONE && _curSceneID == _prevSceneID)
        {
			return;
        }
		GC.Collect();
		SceneManager.LoadScene(inSceneID.ToString(), inLoadSceneMode);
    }

	public eSceneID GetCurSceneID()
    {
		return _curSceneID;
    }

	public eSceneID GetPrevSceneID()
    {
		return _prevSceneID;
    }

	public Scene GetScene(string inSceneName)
    {
		return SceneManager.GetSceneByName(inSceneName);
    }

	public void SetCurScene(cSceneBase inScene)
    {
		_curScene = inScene;
    }

	public cSceneBase GetCurScene()
    {
		return _curScene;
    }

	public T GetCurScene<T>() where T : cSceneBase
	{
		return _curScene as T;
	}
}
