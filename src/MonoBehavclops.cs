using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The base of most of the game's scripts: a MonoBehaviour that keeps the components it looks up.
/// </summary>
public class MonoBehavclops : MonoBehaviour
{
    //==========================================================================
    // METHODS
    //==========================================================================
    /// <summary>
    /// Returns this object's component of type T, looked up once and then kept.
    /// </summary>
    public T Cached<T>() where T : Component
    {
        Component component;
        // Scripts ask for the same components every frame, so each is looked up only once.
        if (!_cache.TryGetValue(typeof(T), out component))
        {
            component = GetComponent<T>();
            _cache[typeof(T)] = component;
        }
        return (T)component;
    }

    //==========================================================================
    // FIELDS
    //==========================================================================
    Dictionary<Type, Component> _cache = new Dictionary<Type, Component>();
}
