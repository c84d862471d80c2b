using UnityEngine;
using System.Collections.Generic;
using ValleRia.Logging;

/// <summary>
/// Wrapper for UIAtlas, to "hang" on a gameobject instead of on the Manager.
/// The manager itself is a Singleton and does not work well with MonoBehaviour
/// </summary>
public class UIAtlasCacheProxy : MonoBehaviour {

    /// <summary>
    /// Atlases this object registered, so each is unregistered once when the object is destroyed;
    /// the set ignores duplicate registrations here.
    /// </summary>
    HashSet<UIAtlas> m_resources;

    #region Initialization

    /// <summary>
    /// Initialize this script instance
    /// </summary>
    void Awake()
    {
        // Created in Awake, so Register must not be called before Awake has run.
        m_resources = new HashSet<UIAtlas>();
    }

    #endregion

    #region Implementation

    public void Register(UIAtlas _resource)
    {
        m_resources.Add(_resource);
        // Each call adds a reference in the shared cache, which OnDestroy balances with one
        // Unregister per atlas held in the set.
        ResourceCache<UIAtlas>.Register(_resource);
        Logger.Debug("Registered new resource on ResourceCacheProxy " + gameObject.name + ": " + _resource.name);
    }

    #endregion

    #region Main loop

    /// <summary>
    /// Remove all references previously added in the ResourceCache
    /// </summary>
    void OnDestroy()
    {
        // Runs when the game object is destroyed, releasing what this proxy held.
        Logger.Debug("ResourceCacheProxy::OnDestroy(), on " + gameObject.name + ". Will unregister " + m_resources.Count + " resources.");
        foreach(UIAtlas _entry in m_resources)
        {
            ResourceCache<UIAtlas>.Unregister(_entry);
            // The material is unloaded only when no other holder still references the atlas in the
            // cache.
            if(!ResourceCache<UIAtlas>.HasRefs(_entry))
            {
                // Unloads the atlas material, which other UI using it would then lose; this is why
                // the reference check comes first.
                Resources.UnloadAsset(_entry.spriteMaterial);
                Logger.Debug("++UIAtlasCacheproxy UNLOADED the material for " + _entry.name);
            }
            else
            {
                Logger.Debug("--UIAtlasCacheproxy will NOT unload the material for " + _entry.name);
            }
        }
    }

    #endregion
}
