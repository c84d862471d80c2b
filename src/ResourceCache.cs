/*
 * Keeps, for each resource type T, a reference count per component instance and a lasting set of
 * the game object names that were ever registered, and clears atlas or font replacements scheduled
 * for it. Each closed type such as ResourceCache<UIAtlas> has its own static fields, so atlas and
 * font counts never mix. Register and Unregister move the counts, while FirstTime asks by name
 * alone.
 */
using System.Collections.Generic;
using ValleRia.Logging;
using ValleRia.Tick;
using UnityEngine;

public static class ResourceCache<T> where T : MonoBehaviour
{
    private static Dictionary<T, int> s_cache;

    private static HashSet<string> s_allKeys;

    private static List<T> s_toNullify;

    private static TickReceiver s_tickListener;

    static ResourceCache()
    {
        s_cache = new Dictionary<T, int>();
        s_allKeys = new HashSet<string>();
        s_toNullify = new List<T>();
        // Pending replacements are handled on each tick; the pending list is emptied once
        // processed.
        s_tickListener = new TickReceiver(delegate
        {
            NullifyResources();
        });
    }

    public static void Register(T _resource)
    {
        // Counts are keyed by instance, but names stay in s_allKeys for good: after Register then
        // Unregister the count is 0, yet FirstTime still reports false for that name.
        s_cache[_resource] = GetTotalRefs(_resource) + 1;
        s_allKeys.Add(_resource.gameObject.name);
    }

    public static void Unregister(T _resource)
    {
        if (!(_resource == null))
        {
            int num = GetTotalRefs(_resource) - 1;
            // Extra Unregister calls clamp at 0 and keep the entry rather than removing it.
            if (num < 0)
            {
                num = 0;
            }
            s_cache[_resource] = num;
        }
    }

    public static bool HasRefs(T _resource)
    {
        return GetTotalRefs(_resource) > 0;
    }

    public static int GetTotalRefs(T _resource)
    {
        // Unity's overloaded == also treats destroyed objects as null, so they report 0 refs.
        if (_resource == null)
        {
            return 0;
        }
        int value;
        if (!s_cache.TryGetValue(_resource, out value))
        {
            value = 0;
        }
        return value;
    }

    public static void ScheduleNullifyResource(T _resource)
    {
        s_toNullify.Add(_resource);
    }

    private static void NullifyResources()
    {
        // For UIAtlas and UIFont, each scheduled resource drops its replacement while that type's
        // cache still counts a reference to the replacement, then the list is emptied; any other T
        // leaves the list as it is.
        if (typeof(T) == typeof(UIAtlas))
        {
            foreach (T item in s_toNullify)
            {
                UIAtlas uIAtlas = item as UIAtlas;
                if (ResourceCache<UIAtlas>.HasRefs(uIAtlas.replacement))
                {
                    uIAtlas.replacement = null;
                }
            }
            s_toNullify.Clear();
        }
        else
        {
            if (!(typeof(T) == typeof(UIFont)))
            {
                return;
            }
            foreach (T item2 in s_toNullify)
            {
                UIFont uIFont = item2 as UIFont;
                if (ResourceCache<UIFont>.HasRefs(uIFont.replacement))
                {
                    uIFont.replacement = null;
                }
            }
            s_toNullify.Clear();
        }
    }

    /// <summary>
    /// A null replacement counts as first time because FirstTime returns true for null; types other
    /// than UIAtlas and UIFont give false.
    /// </summary>
    public static bool ReplacementFirstTime(T _resource)
    {
        if (typeof(T) == typeof(UIAtlas))
        {
            UIAtlas uIAtlas = _resource as UIAtlas;
            return ResourceCache<UIAtlas>.FirstTime(uIAtlas.replacement);
        }
        if (typeof(T) == typeof(UIFont))
        {
            UIFont uIFont = _resource as UIFont;
            return ResourceCache<UIFont>.FirstTime(uIFont.replacement);
        }
        return false;
    }

    public static bool FirstTime(T _resource)
    {
        if (_resource == null)
        {
            return true;
        }
        return !s_allKeys.Contains(_resource.gameObject.name);
    }
}
