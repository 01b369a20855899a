/*
 * Turns Unity touch input into callbacks for one-finger begin, stay, drag and end, for two-finger
 * begin, move, end and rotation, and for Escape on Android. The class is not a MonoBehaviour, so a
 * caller must run LateUpdate each frame; it picks the one- or two-finger path by touch count. Each
 * callback slot holds one delegate, which its setter replaces. The two-touch flag links the paths:
 * after a pinch, single-finger events stay muted until that finger lifts or a new one lands.
 */
using System;
using UnityEngine;

public class cInputManager : cSingleton<cInputManager>
{
    /// <summary>
    /// Set once two or more fingers are down; while it is true the one-finger path drops stay and
    /// drag, so the finger left over from a pinch is not read as a drag.
    /// </summary>
    private bool _isTwoTouch;
    private Action<Vector3> _onTouchBegin;
    private Action<Vector3> _onTouchStay;
    private Action<Vector3> _onTouchDrag;
    private Action<Vector3> _onTouchEnd;

    private Action<Vector3, Vector3> _onTwoTouchBegin;
    private Action<Vector3, Vector3> _onTwoTouchStay;
    private Action<Vector3, Vector3> _onTwoTouchEnd;
    private Action<float> _onTwoTouchRotate;
    /// <summary>
    /// Unit vector from the first finger to the second on the previous two-finger update; rotation
    /// is measured against it.
    /// </summary>
    private Vector2 _prevRotateNormalize = Vector2.zero;
    private Vector3 _startMousePosition = Vector3.zero;

    private Action _escapeEvent;

    public Action<Vector3> OnTouchBegin { set => _onTouchBegin = value; }
    public Action<Vector3> OnTouchStay { set => _onTouchStay = value; }
    public Action<Vector3> OnTouchDrag { set => _onTouchDrag = value; }
    public Action<Vector3> OnTouchEnd { set => _onTouchEnd = value; }

    public Action<Vector3, Vector3> OnTwoTouchBegin { set => _onTwoTouchBegin = value; }
    public Action<Vector3, Vector3> OnTwoTouchStay { set => _onTwoTouchStay = value; }
    public Action<Vector3, Vector3> OnTwoTouchEnd { set => _onTwoTouchEnd = value; }
    public Action<float> OnTwoTouchRotate { set => _onTwoTouchRotate = value; }

    public Action OnEscapeEvent { set => _escapeEvent = value; }

    /// <summary>
    /// 초기화 함수
    /// </summary>
    public void Initialize()
    {
        _isTwoTouch = false;
    }

    /// <summary>
    /// 해당 인스턴스 파괴
    /// </summary>
    public void Destroy()
    {
        _onTouchBegin = null;
        _onTouchStay = null;
        _onTouchDrag = null;
        _onTouchEnd = null;

        _onTwoTouchBegin = null;
        _onTwoTouchStay = null;
        _onTwoTouchEnd = null;
        _onTwoTouchRotate = null;

        _escapeEvent = null;
    }

    /// <summary>
    /// LateUpdate 업데이트 함수
    /// </summary>
    public void LateUpdate()
    {
        UpdateTouch();

        // Escape is read only on Android, where the back button reports as Escape.
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                if (_escapeEvent != null)
                    _escapeEvent();
            }
        }
    }

    /// <summary>
    /// 터치 업데이트 함수
    /// </summary>
    private void UpdateTouch()
    {
        // With no fingers this returns early and keeps the two-touch flag, so a tap after a pinch
        // goes through the reset branch of the one-finger path.
        if (Input.touchCount < 1)
            return;

        if (Input.touchCount > 1)
            _isTwoTouch = true;

        if (Input.touchCount < 2)
        {
            UpdateTouch_OneTouch();
        }
        else if (Input.touchCount > 1)
        {
            UpdateTouch_TwoTouch();
        }
    }

    /// <summary>
    /// 한개 손가락 터치 업데이트 함수
    /// </summary>
    private void UpdateTouch_OneTouch()
    {
        var touch = Input.touches[0];

        if (_isTwoTouch == false)
        {
            if (touch.phase == TouchPhase.Began)
            {
                if (_onTouchBegin != null)
                    _onTouchBegin(touch.position);
            }
            else if (touch.phase == TouchPhase.Stationary)
            {
                if (_onTouchStay != null)
                    _onTouchStay(touch.position);
            }
            else if (touch.phase == TouchPhase.Moved)
            {
                if (_onTouchDrag != null)
                    _onTouchDrag(touch.position);
            }
            else if (touch.phase == TouchPhase.Ended)
            {
                if (_onTouchEnd != null)
                    _onTouchEnd(touch.position);
            }
        }
        else
        {
            // The finger left from a two-finger gesture ends here without firing the end callback.
            if (touch.phase == TouchPhase.Ended)
            {
                _isTwoTouch = false;
            }
            else if (touch.phase == TouchPhase.Began)
            {
                // A fresh touch after the gesture starts normally and returns to plain one-finger
                // handling.
                if (_onTouchBegin != null)
                    _onTouchBegin(touch.position);

                _isTwoTouch = false;
            }
        }
    }

    /// <summary>
    /// 두개 손가락 터치 업데이트 함수
    /// </summary>
    private void UpdateTouch_TwoTouch()
    {
        // Only the first two touches are used. Phases are checked in the order began, moved,
        // ended, so a frame where one finger begins and the other moves counts only as a begin.
        var leftFinger = Input.touches[0];
        var rightFinger = Input.touches[1];

        if (leftFinger.phase == TouchPhase.Began || rightFinger.phase == TouchPhase.Began)
        {
            if (_onTwoTouchBegin != null)
                _onTwoTouchBegin(leftFinger.position, rightFinger.position);

            // The baseline resets whenever a finger joins, so the first move is measured from the
            // new pair.
            _prevRotateNormalize = rightFinger.position - leftFinger.position;
            _prevRotateNormalize.Normalize();
        }
        else if (leftFinger.phase == TouchPhase.Moved || rightFinger.phase == TouchPhase.Moved)
        {
            if (_onTwoTouchStay != null)
                _onTwoTouchStay(leftFinger.position, rightFinger.position);

            if (_onTwoTouchRotate != null)
            {
                var rotateNormalize = rightFinger.position - leftFinger.position;
                rotateNormalize.Normalize();

                // Vector2.Angle is unsigned, from 0 to 180; the sign comes from the cross product
                // below.
                var angle = Vector2.Angle(_prevRotateNormalize, rotateNormalize);

                if (angle > 0.001f)
                {
                    var cur = new Vector3(rotateNormalize.x, 0, rotateNormalize.y);
                    var prev = new Vector3(_prevRotateNormalize.x, 0, _prevRotateNormalize.y);

                    // With both directions lifted into the XZ plane, the cross product's y is the
                    // signed sine of the turn. For example, prev (1,0) and cur (0,1) give y = 1,
                    // so 90 * 1 = 90 is sent; a 30 degree turn sends 30 * 0.5 = 15, and the
                    // opposite turn sends a negative value.
                    var crossVec = Vector3.Cross(cur, prev);

                    _onTwoTouchRotate(angle * crossVec.y);
                }

                // Updated even below the threshold, so each measurement starts from the latest
                // pose.
                _prevRotateNormalize = rotateNormalize;
            }
        }
        else if (leftFinger.phase == TouchPhase.Ended || rightFinger.phase == TouchPhase.Ended)
        {
            if (_onTwoTouchEnd != null)
                _onTwoTouchEnd(leftFinger.position, rightFinger.position);
        }
    }

    private void UpdateMouse()
    {
        if (Input.GetMouseButtonDown(0))
        {
            if (_onTouchBegin != null)
                _onTouchBegin(Input.mousePosition);

            _startMousePosition = Input.mousePosition;
        }
        else if (Input.GetMouseButton(0))
        {
            if (_startMousePosition == Input.mousePosition)
            {
                if (_onTouchStay != null)
                    _onTouchStay(Input.mousePosition);
            }
            else
            {
                if (_onTouchDrag != null)
                    _onTouchDrag(Input.mousePosition);
            }
        }
        else if (Input.GetMouseButtonUp(0))
        {
            if (_onTouchEnd != null)
                _onTouchEnd(Input.mousePosition);
        }
    }
}
