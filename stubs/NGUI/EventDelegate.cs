// Stand-in for NGUI's EventDelegate: one entry of a handler list (a target's public method by
// name, or a callback), as the tweens' onFinished lists hold.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[System.Serializable]
public class EventDelegate
{
    public delegate void Callback();

    private readonly MonoBehaviour _target;
    private readonly string _methodName;
    private readonly Callback _callback;

    public EventDelegate(Callback call)
    {
        _callback = call;
    }

    public EventDelegate(MonoBehaviour target, string methodName)
    {
        _target = target;
        _methodName = methodName;
    }

    /// <summary>
    /// A handler is valid while it has a callback or its target lives.
    /// </summary>
    public bool isValid
    {
        get { return _callback != null || (_target != null && string.IsNullOrEmpty(_methodName) == false); }
    }

    /// <summary>
    /// Calls the callback, or the target's public method without parameters.
    /// </summary>
    public bool Execute()
    {
        if (_callback != null)
        {
            _callback();
            return true;
        }

        if (isValid == false)
            return false;

        MethodInfo method = _target.GetType().GetMethod(_methodName, BindingFlags.Instance | BindingFlags.Public, null, System.Type.EmptyTypes, null);
        if (method == null)
        {
            Debug.LogError("EventDelegate: " + _target.GetType().Name + " has no public method " + _methodName);
            return false;
        }

        method.Invoke(_target, null);
        return true;
    }

    /// <summary>
    /// Executes every valid handler of the list.
    /// </summary>
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null)
            return;

        for (int i = 0; i < list.Count; i++)
        {
            EventDelegate handler = list[i];
            if (handler != null && handler.isValid)
                handler.Execute();
        }
    }
}
