using System;
using UnityEngine;

public class cMonoBehaviourBase : MonoBehaviour
{
    protected GameObject _gameObject;
    protected Transform _transform;

    public GameObject GameObject => _gameObject;
    public Transform Transform => _transform;

    private Action _gameObjectClickDelegate;

    /// <summary>
    /// Awake 처리 함수
    /// </summary>
    protected virtual void Awake()
    {
        base.useGUILayout = false;

        if (_gameObject == null)
            _gameObject = base.gameObject;

        if (_transform == null)
            _transform = base.gameObject.transform;
    }

    /// <summary>
    /// 활성화 비활성화 셋팅 함수
    /// </summary>
    /// <param name="inIsActive">활성화 플래그</param>
    public void SetActive(bool inIsActive)
    {
        if (_gameObject == null)
            return;

        _gameObject.SetActive(inIsActive);
    }

    /// <summary>
    /// 활성화 여부 확인 함수
    /// </summary>
    /// <returns>활성화 플래그</returns>
    public bool IsActive()
    {
        if (_gameObject == null)
            return false;

        return _gameObject.activeSelf;
    }

    /// <summary>
    /// 클릭 델리게이트 셋팅 함수
    /// </summary>
    /// <param name="inClickDelegate">클릭 델리게이트</param>
    public void SetGameObjectClickDelegate(Action inClickDelegate)
    {
        _gameObjectClickDelegate = inClickDelegate;
    }

    /// <summary>
    /// 게임 오브젝트 클릭 함수
    /// </summary>
    public void OnGameObjectClick()
    {
        if (_gameObjectClickDelegate == null)
            return;

        _gameObjectClickDelegate();
    }

    /// <summary>
    /// 해당 인스턴스 파괴
    /// </summary>
    protected virtual void OnDestroy()
    {
        if (_gameObject != null)
        {

            Destroy(_gameObject);
            _gameObject = null;
        }

        _transform = null;
        _gameObjectClickDelegate = null;
    }

    /// <summary>
    /// 위치 셋팅 함수
    /// </summary>
    /// <param name="inPosition">위치</param>
    /// <param name="inRotation">회전 (identity면 현재 회전 유지)</param>
    public void SetPosition(Vector3 inPosition, Quaternion inRotation)
    {
        if (_transform == null)
            return;

        if (inRotation == Quaternion.identity)
        {
            _transform.SetPositionAndRotation(inPosition, _transform.rotation);
        }
        else
        {
            _transform.SetPositionAndRotation(inPosition, inRotation);
        }
    }

    public void SetPosition(Vector3 inPosition)
    {
        SetPosition(inPosition, Quaternion.identity);
    }

    /// <summary>
    /// 로컬 위치에 대한 셋팅 함수
    /// </summary>
    /// <param name="inLocalPosition">로컬 위치</param>
    public void SetLocalPosition(Vector3 inLocalPosition)
    {
        if (_transform == null)
            return;

        _transform.localPosition = inLocalPosition;
    }

    public void SetRotation(Quaternion inRotation)
    {
        if (_transform == null)
            return;

        _transform.SetPositionAndRotation(_transform.position, inRotation);
    }

    /// <summary>
    /// 위치 값을 가져오기
    /// </summary>
    /// <returns>위치 값</returns>
    public Vector3 GetPosition()
    {
        if (_transform == null)
            return Vector3.zero;
        else
            return _transform.position;
    }

    public Quaternion GetRotation()
    {
        if (_transform == null)
            return Quaternion.identity;
        else
            return _transform.rotation;
    }

    /// <summary>
    /// 크기에 대한 셋팅 함수
    /// </summary>
    /// <param name="inScale">크기 값</param>
    public void SetScale(float inScale)
    {
        if (_transform == null)
            return;

        _transform.localScale = Vector3.one * inScale;
    }
}
