using System;

// 유의사항
// --
// 1. 기본 생성자 파라미터 없이 정의 해주어야 합니다.
// --

public abstract class cSingleton<T> where T : class
{
    static cSingleton()
    {
        cSingleton<T>.Instance = (T)Activator.CreateInstance(typeof(T), true);
    }
    protected cSingleton() { }

    public static T Instance { get; private set; }

    ~cSingleton()
    {
        cSingleton<T>.Instance = null;
    }
}
