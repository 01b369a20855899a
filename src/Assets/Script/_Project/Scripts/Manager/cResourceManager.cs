/*
 * Loads assets from the Resources folder and keeps each result in a dictionary keyed by path, so
 * later loads of that path return the stored object. The Instantiate overloads build copies of
 * these stored prefabs. Initialize must run before any load, because the dictionary is null until
 * then and again after Destroy.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// 로드 후 재사용 할 수 있는 것으로 판단되는 것들만 캐싱 처리
/// </summary>
public static class cResourceManager
{
    private static StringBuilder                                                        _stringBuilder           = null;
    private static Dictionary<string, UnityEngine.Object>                               _resourceCachedDic       = null;

    /// <summary>
    /// 초기화
    /// </summary>
    public static void Initialize()
    {
        if (_stringBuilder == null)
        {
            _stringBuilder = new StringBuilder();
        }
        if (_resourceCachedDic == null)
        {
            _resourceCachedDic = new Dictionary<string, UnityEngine.Object>();
        }
    }

    /// <summary>
    /// 관련 자원들 메모리에서 해제
    /// </summary>
    public static void Destroy()
    {
        Clear();

        _stringBuilder = null;
        _resourceCachedDic = null;
    }

    public static void Clear()
    {
        if (_resourceCachedDic != null)
        {
            // Only the stored references are dropped; objects already instantiated from them stay
            // in the scene.
            _resourceCachedDic.Clear();
        }
    }

    /// <summary>
    /// Resources 폴더 내 오브젝트 로드
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="inPath"></param>
    /// <returns></returns>
    public static T LoadResource<T>(string inPath) where T : UnityEngine.Object
    {
        T obj = null;

        UnityEngine.Object cachedObj = null;
        // A failed load also stores null under its path, so later calls for that path return null
        // from the dictionary without calling Resources.Load again.
        if(_resourceCachedDic.TryGetValue(inPath, out cachedObj) == false)
        {
            obj = Resources.Load(inPath, typeof(T)) as T;
            _resourceCachedDic.Add(inPath, obj);
        }
        else
        {
            // The cast gives null when the path was first loaded as another type, e.g. cached as a
            // Texture2D and now asked for as a GameObject.
            obj = cachedObj as T;
        }
        
        return obj;
    }

    public static T Instantiate<T>(string inPath)
    {
        GameObject obj = LoadResource<GameObject>(inPath);
        if (obj == null)
        {
            return default(T);
        }

        GameObject newObj = UnityEngine.Object.Instantiate(obj);
        if (newObj == null)
        {
            return default(T);
        }

        T getComponent = newObj.GetComponent<T>();
        // The clone is destroyed when it lacks a T component, so the caller gets default(T) and no
        // stray object stays in the scene.
        if (getComponent == null)
        {
            UnityEngine.Object.Destroy(newObj);
            newObj = null;
            return default(T);
        }

        return getComponent;
    }

    public static GameObject Instantiate(string inPath)
    {
        GameObject obj = LoadResource<GameObject>(inPath);
        if (obj == null)
        {
            return null;
        }

        GameObject newObj = UnityEngine.Object.Instantiate(obj);

        return newObj;
    }
}
