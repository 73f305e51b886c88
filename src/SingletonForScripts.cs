/*
 * Gives each component type T one shared instance: the first one to wake, an existing object found
 * in the scene, or a hidden GameObject created on demand.
 */
using UnityEngine;

/// <summary>
/// Base class that makes a subclass of MonoBehaviour a singleton.
/// </summary>
public class SingletonForScripts<T> : MonoBehaviour where T : Component
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            // Unity's overloaded == treats a destroyed instance as null, so a fresh one is looked
            // up.
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(T)) as T;

                if (_instance == null)
                {
                    _instance = new GameObject() { hideFlags = HideFlags.HideAndDontSave }.AddComponent(typeof(T)) as T;
                }
            }
            return _instance;
        }
    }

    public virtual void Awake()
    {
        if (_instance == null)
        {
            _instance = this as T;
        }
    }
}
