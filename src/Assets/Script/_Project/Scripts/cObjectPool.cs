/*
 * Pools reusable objects in stacks: cGameObjectPool holds scene objects built from a prefab path,
 * cObjectPool holds plain cObjectPoolBase objects made with new, and each kind has a singleton
 * manager keeping one pool per name. Pop hands back the most recently pushed object or creates
 * one, then wakes it through SetActive(true) or OnInit; Push puts it to sleep through
 * SetActive(false) or OnDisable and stacks it. Clear and Destroy release only objects sitting in
 * the stacks, not those handed out.
 */
using System.Collections.Generic;

public class cGameObjectPool<T> where T : cMonoBehaviourBase
{
    private Stack<T>                            _poolStack          = null;

    public cGameObjectPool()
    {
        if (_poolStack == null)
        {
            _poolStack = new Stack<T>();
        }
    }

    /// <summary>
    /// 관련 컨트롤 오브젝트 개체 반환
    /// 없으면 생성 후에 반환
    /// </summary>
    /// <returns></returns>
    public T Pop(string inPath)
    {
        T controller = null;

        if (_poolStack.Count == 0)
        {
            // Only an empty stack leads to loading inPath, so a non-empty stack hands back
            // whatever was pushed, whichever path the caller passes.
            controller = cResourceManager.Instantiate<T>(inPath);
        }
        else
        {
            controller = _poolStack.Pop();
        }
        controller.SetActive(true);
        return controller;
    }

    /// <summary>
    /// 관련 컨트롤 오브젝트 개체 풀에 등록
    /// </summary>
    /// <param name="inObj"></param>
    public void Push(T inObj)
    {
        if (inObj == null)
        {
            return;
        }

        inObj.SetActive(false);
        _poolStack.Push(inObj);
    }

    public int GetCount()
    {
        return _poolStack.Count;
    }

    public void Clear()
    {
        if (_poolStack != null)
        {
            T controller = null;
            while (_poolStack.Count > 0)
            {
                controller = _poolStack.Pop();
                // Destroys the whole GameObject behind the component, not just the component.
                UnityEngine.GameObject.Destroy(controller.GameObject);
                controller = null;
            }
            _poolStack.Clear();
        }
    }

    public void Destroy()
    {
        this.Clear();
        _poolStack = null;
    }
}


/// <summary>
/// 게임 오브젝트 풀
/// </summary>
public class cGameObjectPoolManager : cSingleton<cGameObjectPoolManager>
{
    private Dictionary<string, cGameObjectPool<cMonoBehaviourBase>>     _poolDic            = null;

    public cGameObjectPoolManager()
    {
        if (_poolDic == null)
        {
            _poolDic = new Dictionary<string, cGameObjectPool<cMonoBehaviourBase>>();
        }
    }

    public T Pop<T>(string inPath) where T : cMonoBehaviourBase
    {
        T controller = null;

        cGameObjectPool<cMonoBehaviourBase> pool = null;
        // Pools are keyed by file name without extension, so "UI/Popup/RankRow.prefab" and
        // "Other/RankRow" share the pool "RankRow".
        string fileName = System.IO.Path.GetFileNameWithoutExtension(inPath);
        _poolDic.TryGetValue(fileName, out pool);
        if (pool == null)
        {
            pool = new cGameObjectPool<cMonoBehaviourBase>();
            _poolDic.Add(fileName, pool);
        }

        // The pool stores the base type; the as cast gives null when the pooled object is not a T.
        controller = pool.Pop(inPath) as T;

        return controller;
    }

    public void Push<T>(T inGameObj) where T : cMonoBehaviourBase
    {
        if (inGameObj == null)
        {
            return;
        }

        // Unity names clones "Name(Clone)", so removing that suffix maps an instance made from
        // "UI/RankRow" back to the "RankRow" key used by Pop; a renamed object goes to a pool
        // under its own name.
        string fileName = inGameObj.name.Replace("(Clone)", string.Empty);
        cGameObjectPool<cMonoBehaviourBase> pool = null;
        if (_poolDic.TryGetValue(fileName, out pool) == false)
        {
            pool = new cGameObjectPool<cMonoBehaviourBase>();
            _poolDic.Add(fileName, pool);
        }
        pool.Push(inGameObj);
    }

    public void Clear()
    {
        if (_poolDic != null)
        {
            var baseDicIter = _poolDic.GetEnumerator();
            while (baseDicIter.MoveNext())
            {
                // One Clear call empties the pool, so this inner loop ends after one pass.
                while(baseDicIter.Current.Value.GetCount() > 0)
                {
                    baseDicIter.Current.Value.Clear();
                }
            }
            _poolDic.Clear();
        }
    }

    public void Destroy()
    {
        Clear();
        _poolDic = null;
    }
}

/// <summary>
/// 오브젝트 풀 제네릭
/// </summary>
/// <typeparam name="T"></typeparam>
public class cObjectPool<T> where T : cObjectPoolBase, new()
{
    /// <summary>
    /// 오브젝트 풀 스택 배열
    /// </summary>
    private Stack<T>                            _poolStack                      = null;

    /// <summary>
    /// 생성자
    /// </summary>
    public cObjectPool()
    {  
        if (_poolStack == null)
        {
            _poolStack = new Stack<T>();
        }
    }

    /// <summary>
    /// 관련 컨트롤 오브젝트 개체 반환
    /// 없으면 생성 후에 반환
    /// </summary>
    /// <returns></returns>
    public T Pop()
    {
        T controller = null;

        if (_poolStack.Count == 0)
        {
            // With nothing stored, a fresh object comes from the parameterless constructor that
            // the new() constraint requires.
            controller = new T();
        }
        else
        {
            controller = _poolStack.Pop();
        }

        // OnInit runs on both new and reused objects, so per-use setup has to live there rather
        // than in the constructor.
        controller.OnInit();

        return controller;
    }

    /// <summary>
    /// 관련 컨트롤 오브젝트 개체 풀에 등록
    /// </summary>
    /// <param name="inObj"></param>
    public void Push(T inObj)
    {
        if (inObj == null)
        {
            return;
        }

        inObj.OnDisable();
        _poolStack.Push(inObj);
    }

    public int GetCount()
    {
        return _poolStack.Count;
    }

    public void Clear()
    {
        if (_poolStack != null)
        {
            T controller = null;
            while (_poolStack.Count > 0)
            {
                controller = _poolStack.Pop();
                // Only objects in the stack get OnDestroy; ones popped and never pushed back are
                // not reached.
                controller.OnDestroy();
                controller = null;
            }
        }
    }

    /// <summary>
    /// 리소스 해제
    /// </summary>
    public void Destroy()
    {
        this.Clear();
        _poolStack = null;
    }
}


/// <summary>
/// Base for plain pooled objects; the hooks do nothing here and subclasses override them: OnInit on
/// every Pop, OnDisable on every Push, OnDestroy when a pool is cleared.
/// </summary>
public class cObjectPoolBase
{
    public cObjectPoolBase()
    {
    }

    public virtual void OnInit()
    {

    }
    public virtual void OnDisable()
    {

    }
    public virtual void OnDestroy()
    {

    }
}


/// <summary>
/// 오브젝트 풀
/// </summary>
public class cObjectPoolManager : cSingleton<cObjectPoolManager>
{
    /// <summary>
    /// 오브젝트 풀 딕션어리
    /// </summary>
    private Dictionary<string, cObjectPool<cObjectPoolBase>> _poolDic       = null;

    /// <summary>
    /// 생성자
    /// </summary>
    public cObjectPoolManager()
    {
        if (_poolDic == null)
        {
            _poolDic = new Dictionary<string, cObjectPool<cObjectPoolBase>>();
        }
    }

    public T Pop<T>(string inPath) where T : cObjectPoolBase, new()
    {
        T controller = null;

        cObjectPool<cObjectPoolBase> pool = null;
        // The key is the path's file name, e.g. "Data/Bullet" gives "Bullet".
        string fileName = System.IO.Path.GetFileNameWithoutExtension(inPath);
        _poolDic.TryGetValue(fileName, out pool);
        if(pool == null)
        {
            pool = new cObjectPool<cObjectPoolBase>();
            _poolDic.Add(fileName, pool);
        }

        if (pool.GetCount() == 0)
        {
            // Seeding the empty pool with new T() makes pool.Pop return a T, since the pool's own
            // fallback would build a bare cObjectPoolBase; this seeded object gets OnDisable
            // before its first OnInit.
            pool.Push(new T());
        }
        controller = pool.Pop() as T;

        return controller;
    }

    public void Push<T>(T inObj) where T : cObjectPoolBase
    {
        if(inObj == null)
        {
            return;
        }

        inObj.OnDisable();
        cObjectPool<cObjectPoolBase> pool = null;
        // Push keys by type name, so an object returns to the pool Pop uses only when the path's
        // file name equals its class name, e.g. "Data/cBullet" for class cBullet.
        string fileName = inObj.GetType().Name;
        if (_poolDic.TryGetValue(fileName, out pool) == false)
        {
            pool = new cObjectPool<cObjectPoolBase>();
            _poolDic.Add(fileName, pool);
        }
        pool.Push(inObj);
    }

    public void Clear()
    {
        if (_poolDic != null)
        {
            var baseDicIter = _poolDic.GetEnumerator();
            while (baseDicIter.MoveNext())
            {
                while (baseDicIter.Current.Value.GetCount() > 0)
                {
                    baseDicIter.Current.Value.Clear();
                }
            }
            _poolDic.Clear();
        }
    }

    public void Destroy()
    {
        Clear();
        _poolDic = null;
    }
}
