/*
 * Sets up and runs the game scene. Awake stamps the scene ID, initializes the time, network,
 * resource, input, data, main, effect and sound managers in that order, and binds the input
 * manager's touch and escape callbacks to this scene. Start puts the main manager into its loading
 * state. Update, LateUpdate and FixedUpdate forward each frame to cTime, the main manager and the
 * input manager. Touches that begin or drag over UI never reach the game manager, and OnDestroy
 * shuts the managers down again.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class cGameScene : cSceneBase
{
	[Space(5.0f)]
	[Header("--- Scene Property ---")]
	[SerializeField] private cUIManager_Game		_uiManager = null;

	protected override void Awake()
	{
		base.Awake();

		_sceneID = eSceneID.GameScene;

		// Runs before SetInputEvent, so the input manager is initialized before its callbacks are
		// assigned.
		InitManager();
		SetInputEvent();
	}

	private void InitManager()
	{
		cTime.Initialize();
		cMonoSingleton<cWebNetworkManager>.Instance.Initialize();
		cResourceManager.Initialize();
		cSingleton<cInputManager>.Instance.Initialize();
		cExcelDataManager.Initialize();
		cSingleton<cMainManager>.Instance.Initialize();
		cSingleton<cEffectManager>.Instance.Initialize();
		cSingleton<cSoundManager>.Instance.Initialize();
	}

	void Start()
	{
		cSingleton<cMainManager>.Instance.ChangeState(eMAIN_STATE.START_LOADING);
	}

	private void SetInputEvent()
	{
		cSingleton<cInputManager>.Instance.OnTouchBegin = OnInputTouchBegin;
		cSingleton<cInputManager>.Instance.OnTouchDrag = OnInputTouchDrag;
		cSingleton<cInputManager>.Instance.OnTouchEnd = OnInputTouchEnd;
		cSingleton<cInputManager>.Instance.OnEscapeEvent = OnEscapeEvent;
	}
	
	/// <summary>
	/// Start point that each drag is measured from; it is set only when a touch begins outside the
	/// UI.
	/// </summary>
	private Vector3 _startTouchPosition = Vector3.zero;
	private void OnInputTouchBegin(Vector3 inInputPosition)
	{
		if (_uiManager.IsUIRaycast(inInputPosition)) return;
		_startTouchPosition = inInputPosition;
		cSingleton<cGameManager>.Instance.SetInputStart(true);
	}

	private void OnInputTouchDrag(Vector3 inInputPosition)
	{
		if (_uiManager.IsUIRaycast(inInputPosition)) return;
		cSingleton<cGameManager>.Instance.InputProcess(_startTouchPosition, inInputPosition);
	}

	private void OnInputTouchEnd(Vector3 inInputPosition)
	{
		// Clears the input state even when the touch ends over UI.
		cSingleton<cGameManager>.Instance.SetInputStart(false);
	}
	
	private void OnEscapeEvent()
	{
		// A false result from CloseSubPopup leads to a two-button popup whose confirm action quits
		// the application.
		bool ret = cMonoSingleton<cUIManager_Game>.Instance.CloseSubPopup();
		if (!ret)
		{
			cUI_CommonPopup popup = cMonoSingleton<cUIManager_Game>.Instance.OpenUI<cUI_CommonPopup>(eUIKey.COMMON_POPUP);
			popup.InitPopup(eCOMMON_POPUP_BTN_TYPE.TWO, "Are you sure you want to quit the game?", () => { Application.Quit(); });
		}
	}
	
	private void LateUpdate()
	{
		cSingleton<cInputManager>.Instance.LateUpdate();
	}

	void Update()
	{
		cTime.Update();
		cSingleton<cMainManager>.Instance.Update();
	}

	private void FixedUpdate()
	{
		cTime.FixedUpdate();
	}

	private void OnApplicationPause(bool inIsPause)
	{
		cSingleton<cCustomEventManager>.Instance.Pause(inIsPause);
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();

		cSingleton<cInputManager>.Instance.Destroy();
		cSingleton<cMainManager>.Instance.Destroy();
		cResourceManager.Destroy();
		cExcelDataManager.Destroy();
		cSingleton<cEffectManager>.Instance.Destroy();
		cSingleton<cSoundManager>.Instance.Destroy();
		cMonoSingleton<cWebNetworkManager>.Instance.Destroy();
	}
}
