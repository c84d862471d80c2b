/*
 * Finds a game object by name when run, destroys it if it exists, and finishes either way, so a
 * missing object never holds up the flow.
 */
using UnityEngine;
using ValleRia.Actions;

namespace ZENLALIA.Flow
{
    /// <summary>
    /// Destroys a go in the current scene
    /// </summary>
    public class DestroyGameObject : AbstractAction
    {
		private string m_goName;
        
        public DestroyGameObject(string _goName)
        {
            m_goName = _goName;
        }
		
		protected override void ExecuteNow ()
		{
			GameObject go = GameObject.Find(m_goName);
			if(null != go)
			{
            	GameObject.Destroy(go);
			}	
            Finish();
		}
    }
}
