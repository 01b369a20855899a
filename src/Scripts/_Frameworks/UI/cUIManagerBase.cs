using System.Collections.Generic;
using UnityEngine;

public class cUIManagerBase<T> : cMonoSingleton<T> where T : cUIManagerBase<T>
{
    #region 속성 정보

    [Space(5.0f)]
    [Header("--- Property ---")]
    [SerializeField] protected UIRoot _uiRoot;
    [SerializeField] protected Camera _uiCamera;

    [Space(10.0f)]
    [Header("--- UI ---")]
    [SerializeField]
    private List<cUIBase> _uiList;
    private Dictionary<eUIKey, cUIBase> _uiDic;
    private Stack<eUIKey> _subPopupStack;
    #endregion //속성 정보

    public GameObject GameObject => _gameObject;
    public Transform Transform => _transform;

    /// <summary>
    /// Awake 처리 함수
    /// </summary>
    protected override void Awake()
    {
        base.Awake();

        // Disabling the component stops Unity from calling its Update and OnGUI, and useGUILayout
        // false skips the OnGUI layout pass. Opening and closing UI is done only through direct
        // calls.
        base.useGUILayout = false;
        base.enabled = false;

        if (_uiDic == null)
            _uiDic = new Dictionary<eUIKey, cUIBase>(new cUIKeyComparer());

        if (_subPopupStack == null)
            _subPopupStack = new Stack<eUIKey>();

        RegistrationUI();
    }

    /// <summary>
    /// 해당 인스턴스 파괴
    /// </summary>
    protected override void OnDestroy()
    {
        if (_uiDic != null)
        {
            _uiDic.Clear();
            _uiDic = null;
        }

        if (_uiList != null)
        {
            _uiList.Clear();
            _uiList = null;
        }

        if (_subPopupStack != null)
        {
            _subPopupStack.Clear();
            _subPopupStack = null;
        }
    }

    /// <summary>
    /// 자신의 UI를 관리하는 목록에 등목해주는 함수
    /// 상속하는 클래스에서는 이 함수 호출을 하지 않아도 됩니다.
    /// </summary>
    private void RegistrationUI()
    {
        if (_uiList == null)
            return;

        // Registration rebuilds the dictionary from the serialized list each time it runs.
        _uiDic.Clear();

        for (int i = 0; i < _uiList.Count; i++)
        {
            if (_uiList[i] == null)
                continue;

            // OnCreate runs for every non-null entry, including ones with key NONE and duplicates
            // that are never registered.
            _uiList[i].OnCreate();

            if (_uiList[i].UI_Key == eUIKey.NONE)
                continue;

            // Only the first entry per key is registered and hidden. Later duplicates keep their
            // current active state.
            if (_uiDic.ContainsKey(_uiList[i].UI_Key) == true)
                continue;

            _uiList[i].SetActive(false);
            _uiDic.Add(_uiList[i].UI_Key, _uiList[i]);
        }
    }

    /// <summary>
    /// 해당 키값의 UI를 오픈하는 함수
    /// </summary>
    /// <param name="inUIKey">UI키</param>
    /// <returns>오픈한 UI베이스 클래스</returns>
    public cUIBase OpenUI(eUIKey inUIKey)
    {
        if (_uiDic.ContainsKey(inUIKey) == false)
            return null;

        // OnInit runs only when the UI goes from hidden to shown, so reopening a visible UI does
        // not reset it.
        if (_uiDic[inUIKey].IsActive() == false)
        {
            _uiDic[inUIKey].SetActive(true);
            _uiDic[inUIKey].OnInit();
        }

        // The Contains check keeps each sub popup in the stack at most once. CloseSubPopup relies
        // on this.
        if (_uiDic[inUIKey].PopupType == eUI_POPUP_TYPE.SUB && _subPopupStack.Contains(inUIKey) == false)
            _subPopupStack.Push(inUIKey);

        return _uiDic[inUIKey];
    }

    /// <summary>
    /// 해당 키 값의 UI를 오픈하는 함수
    /// </summary>
    /// <param name="inUIKey">UI 키값</param>
    /// <typeparam name="UI_T">UI 타입</typeparam>
    /// <returns>오픈한 UI 타입의 인스턴스</returns>
    public UI_T OpenUI<UI_T>(eUIKey inUIKey) where UI_T : cUIBase
    {
        var uiBase = OpenUI(inUIKey);

        if (uiBase == null)
            return null;

        return (uiBase as UI_T);
    }

    /// <summary>
    /// 해당 키값의 UI를 숨겨주는 함수
    /// </summary>
    /// <param name="inUIKey">UI 키</param>
    public void CloseUI(eUIKey inUIKey)
    {
        if (_uiDic.ContainsKey(inUIKey) == false)
            return;

        // Only the top entry is removed. Closing a sub popup that is not on top leaves its key in
        // the stack.
        if (_subPopupStack.Count > 0 && _subPopupStack.Peek() == inUIKey)
            _subPopupStack.Pop();

        _uiDic[inUIKey].OnRemove();
        _uiDic[inUIKey].SetActive(false);
    }

    /// <summary>
    /// This overload does not touch the sub popup stack.
    /// </summary>
    public void CloseUI(cUIBase inUiBase)
    {
        if (inUiBase == null)
            return;

        inUiBase.OnRemove();
        inUiBase.SetActive(false);
    }

    /// <summary>
    /// 해당 키값의 UI를 반환하는 함수
    /// </summary>
    /// <param name="inUIKey">UI키</param>
    /// <returns>해당 키값의 UI베이스 클래스</returns>
    public cUIBase GetUI(eUIKey inUIKey)
    {
        // Throws KeyNotFoundException for an unregistered key, unlike OpenUI, which returns null.
        return _uiDic[inUIKey];
    }

    public UI_T GetUI<UI_T>(eUIKey inUIKey) where UI_T : cUIBase
    {
        return (_uiDic[inUIKey] as UI_T);
    }

    /// <summary>
    /// 서브 팝업을 닫는 함수
    /// </summary>
    /// <returns>서브팝업이 아직 남아있다면 true, 다닫혔다면 false</returns>
    public bool CloseSubPopup()
    {
        if (_subPopupStack.Count == 0)
            return false;

        // The key is popped before CloseUI, so CloseUI's own Peek check sees the next key and pops
        // nothing more.
        var uiKey = _subPopupStack.Pop();

        CloseUI(uiKey);

        if (_subPopupStack.Count == 0)
            return false;

        return true;
    }

    /// <summary>
    /// UI 위에 마우스가 있는지 체크하는 함수
    /// </summary>
    /// <param name="inInputPosition">입력 위치</param>
    /// <returns>UI 위에 있다면 true, 그게 아니라면 false를 리턴</returns>
    public bool IsUIRaycast(Vector3 inInputPosition)
    {
        if (_uiCamera == null)
            return false;

        return cUnityUtil.IsScreenToTouch(_uiCamera, inInputPosition, "UI");
    }
}
