/*
 * Game UI manager that maps world positions into UI-camera space and exposes the UI camera.
 */
using UnityEngine;

public class cUIManager_Game : cUIManagerBase<cUIManager_Game>
{
	[Space(5.0f)]
	[Header("--- Property ---")]
	[SerializeField] private Camera				_mainCamera = null;

    protected override void Awake()
    {
        base.Awake();
    }

	public Vector3 GetWorldToScreenPosition(Vector3 inObjectPosition)
	{
		if (_mainCamera == null)
		{
			return Vector3.zero;
		}

		// Converts from the main camera's world space to screen pixels, then into the UI camera's
		// world space, so UI can sit over objects.
		Vector3 convScreenPos = _mainCamera.WorldToScreenPoint(inObjectPosition);
		return _uiCamera.ScreenToWorldPoint(convScreenPos);
	}
	
	public Camera GetUICamera()
	{
		return _uiCamera;
	}
	
	protected override void OnDestroy()
	{
		base.OnDestroy();

		_mainCamera = null;
	}
}
