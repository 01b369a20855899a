using UnityEngine;

public class cUIBase : cMonoBehaviourBase
{
    protected eUIKey _uiKey;
    protected eUI_POPUP_TYPE _popupType;

    public eUIKey UI_Key => _uiKey;
    public eUI_POPUP_TYPE PopupType => _popupType;

    /// <summary>
    /// 생성 처리 함수
    /// </summary>
    public virtual void OnCreate()
    {
        if (_gameObject == null)
            _gameObject = base.gameObject;

        if (_transform == null)
            _transform = base.gameObject.transform;

        _popupType = eUI_POPUP_TYPE.MAIN;
    }

    /// <summary>
    /// 초기화 처리 함수
    /// </summary>
    public virtual void OnInit()
    {
        
    }

    /// <summary>
    /// 삭제 처리 함수
    /// </summary>
    public virtual void OnRemove()
    {
        
    }

    /// <summary>
    /// 업데이트 처리 함수
    /// </summary>
    protected virtual void OnUpdate()
    {

    }

    /// <summary>
    /// 해당 인스턴스 파괴
    /// </summary>
    protected override void OnDestroy()
    {
        base.OnDestroy();
        _transform = null;
    }
}
