/*
 * Base class for scenes: on Awake, each scene registers itself with the scene manager as the
 * current scene.
 */
using UnityEngine;

public abstract class cSceneBase : cMonoBehaviourBase
{
	protected eSceneID _sceneID;
	public	eSceneID SceneID { get { return _sceneID; } }
	
	protected override void Awake()
	{
		base.Awake();
		cMonoSingleton<cSceneManager>.Instance.SetCurScene(this);
	}
}
