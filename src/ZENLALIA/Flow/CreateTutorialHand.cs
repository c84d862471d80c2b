using System;
using UnityEngine;
using ValleRia.Tick;
using ValleRia.Logging;
using ValleRia.Actions;

namespace ZENLALIA.Flow
{
	/// <summary>
	/// Action to add a tutorial hand to the screen.
	/// </summary>
	public class CreateTutorialHand : AbstractAction
	{
		private string m_handPrefabName;
		private GameObject m_parentObject;
		private float m_alpha;
		private Vector3 m_position;
		private TutorialHand.Orientation m_orientation;
		private string m_name;
		private GameObject m_hand;
		private TutorialHand m_tutorialHand;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="CreateTutorialHand"/> class.
		/// </summary>
		/// <param name="_handPrefabName">Hand prefab name.</param>
		/// <param name="_parentObject">Scene parent object.</param>
		/// <param name="_alpha">Initial alpha.</param>
		/// <param name="_position">Initial position.</param>
		/// <param name="_name">Hand name.</param>
		public CreateTutorialHand(string _handPrefabName, GameObject _parentObject, TutorialHand.Orientation _orientation = TutorialHand.Orientation.Right, float _alpha = 0, Vector3 _position = new Vector3(), string _name = null)
		{
			m_handPrefabName = _handPrefabName;
			m_parentObject = _parentObject;
			m_alpha = _alpha;
			m_position = _position;
			m_orientation = _orientation;
			m_name = _name;
		}
		
		protected override void ExecuteNow ()
		{
			CreateHandPrefab();

			if(m_tutorialHand != null)
			{
				// Alpha is only applied when this call created or set up the hand component.
				m_tutorialHand.Alpha = m_alpha;
			}

			Finish();
		}

		private void CreateHandPrefab()
		{
			if(null == m_parentObject)
			{
				MonoBehaviour currentScene = Scenes.Scenes.Instance.CurrentScene as MonoBehaviour;
				if(currentScene != null)
				{
					m_parentObject = currentScene.gameObject;
				}
			}

			if(null == m_parentObject)
			{
				Logger.Error("Parent object cannot be found, so tutorial cannot be added to the scene. This could be an issue (probably not an issue if the scene or a panel was added in the meantime)");
				return;
			}
			
			// If the hand is a child of the parent, it has already been added
			if(!String.IsNullOrEmpty(m_name) && m_parentObject.transform.Find(m_name))
			{
				return;
			}
			
			// Search for a possible existing hand available in the scene
			m_hand = String.IsNullOrEmpty(m_name) ? null : GameObject.Find(m_name);

			if(null == m_hand)
			{
				GameObject prefab = Resources.Load<GameObject>(m_handPrefabName);
				m_hand = NGUITools.AddChild(m_parentObject, prefab);
				
				if(!String.IsNullOrEmpty(m_name))
				{
					m_hand.name = m_name;
				}
				
				m_tutorialHand = GetHandComponent(m_hand);
				// A fresh hand needs full Init; a reused hand only needs SetupOrientation.
				m_tutorialHand.Init(m_orientation);
			}
			else
			{
				m_tutorialHand = GetHandComponent(m_hand);
				m_tutorialHand.SetupOrientation(m_orientation);
			}
			
			// z of -1 places the hand in front of sibling widgets at depth zero.
			m_position.z = -1;
			m_hand.transform.localPosition = m_position;
		}
		
		private TutorialHand GetHandComponent(GameObject _hand)
		{
			UIPanel panel = _hand.GetComponent<UIPanel>();
			return panel.GetComponent<TutorialHand>();
		}

	}
}
