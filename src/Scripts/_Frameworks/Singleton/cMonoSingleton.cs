/*
 * Gives each component type T one shared instance, found or created lazily when Instance is first
 * read. The getter first searches loaded objects for an existing T and, only if none is found,
 * builds a new GameObject named after the type with T attached. OnDestroy clears the shared
 * reference.
 */
using UnityEngine;

public abstract class cMonoSingleton<T> : MonoBehaviour where T : cMonoSingleton<T>
{
    /// <summary>
    /// 싱글톤 인스턴스 가져오기
    /// </summary>
    public static T Instance
    {
        get
        {
            if (cMonoSingleton<T>._instance == null)
            {
                cMonoSingleton<T>._instance = (FindObjectOfType(typeof(T)) as T);

                if (cMonoSingleton<T>._instance == null)
                {
                    string name = typeof(T).ToString();
                    cMonoSingleton<T>._instance = new GameObject(name, typeof(T)).GetComponent<T>();
                }
            }
            return cMonoSingleton<T>._instance;
        }
    }

    private static T _instance;
    protected Transform _transform = null;
    protected GameObject _gameObject = null;

    /// <summary>
    /// Awake 처리 함수
    /// </summary>
    protected virtual void Awake()
    {
        this._transform = base.transform;
        this._gameObject = base.gameObject;
    }

    /// <summary>
    /// 해당 인스턴스 파괴
    /// </summary>
    protected virtual void OnDestroy()
    {
        // Clearing this makes the next Instance read search or create again.
        cMonoSingleton<T>._instance = null;
        this._transform = null;
        this._gameObject = null;
    }
}
