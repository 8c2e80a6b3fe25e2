/*
 * Instance builds a GameObject named after T with a T component on first read and returns that
 * same object afterward; EventSingleton only inherits it.
 */
using UnityEngine;

public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
{
    private static T instance = null;

    public static T Instance
    {
        get
        {
            if (instance == null)
                instance = new GameObject(typeof(T).Name).AddComponent<T>();
            return instance;
        }
    }
}

public class EventSingleton<T> : MonoSingleton<T> where T : MonoSingleton<T>
{
}
