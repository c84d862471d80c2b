using System.Collections.Generic;

using UnityEngine;

using ValleRia.Actions;

namespace ValleRia.Unity.Actions
{
  /// <summary>
  /// An action that sets game objects inactive.
  /// </summary>
  public class DeactivateGameObject : AbstractAction
  {
    IList<GameObject> m_objects = null;

    /// <summary>
    /// Create a new DeactivateGameObject.
    /// </summary>
    /// <param name="_objects">
    /// _objects - The game objects to deactivate.
    /// </param>
    public DeactivateGameObject(IList<GameObject> _objects)
    {
      // The list is kept by reference, so items added to it before execution are deactivated too.
      m_objects = _objects;
    }

    public DeactivateGameObject(GameObject _object)
    {
      m_objects=new List<GameObject>{_object};      
    }

    #region Implementation Of Abstract Methods

    /// <summary>
    /// Execute the action.
    /// </summary>
    protected override void ExecuteNow()
    {
      foreach(GameObject obj in m_objects)
      {
        // Every entry must be a live object. A null or destroyed entry throws here, before Finish
        // is reached.
        obj.gameObject.SetActive(false);
      }

      // Finish is reached within the same ExecuteNow call, with nothing waiting a frame.
      Finish();
    }
    #endregion
  }
}
