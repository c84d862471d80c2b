/*
 * Removes the given game object by destroying it rather than deactivating it, then finishes at
 * once.
 */
using ValleRia.Actions;
using UnityEngine;

namespace ZENLALIA.Flow
{
	public class HideGameObject : AbstractAction
	{
		private GameObject m_gameObject;

		public HideGameObject(GameObject _gameObject)
		{
			m_gameObject = _gameObject;

		}

		protected override void ExecuteNow()
		{
			Hide();
			Finish();
		}

		private void Hide()
		{
			Object.Destroy(m_gameObject);
		}
	}
}
