/*
 * Sets its game objects active when executed. The constructor wraps a single object in a list.
 */
using System.Collections.Generic;

using UnityEngine;

using ValleRia.Actions;

namespace ValleRia.Unity.Actions
{
  /// <summary>
  /// An action that sets game objects active.
  /// </summary>
  public class ActivateGameObject : AbstractAction
  {
    IList<GameObject> m_objects = null;

    public ActivateGameObject(GameObject _object)
    {
      m_objects = new List<GameObject>{_object};
    }

    protected override void ExecuteNow()
    {
      foreach(GameObject obj in m_objects)
      {
        obj.SetActive(true);
      }

      // Finish runs right after the loop, so the action completes within this one ExecuteNow call.
      Finish();
    }
  }
}
