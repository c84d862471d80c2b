using System;
using System.Linq;
using UnityEngine;
using ValleRia.Tick;
using ValleRia.Logging;
using ValleRia.Actions;

namespace ZENLALIA.Flow
{
	/// <summary>
	/// Action to bring the sprocket onto the screen.
	/// </summary>
	public class CreateSprocket : AbstractAction
	{
		/// <summary>
		/// Only OnScreen and LeftOfScreen currently move the sprocket; the other values leave its
		/// prefab position.
		/// </summary>
		public enum SprocketInitialPosition
		{
			OnScreen,
			LeftOfScreen,
			UnderScreen,
			RightOfScreen,
			AboveScreen
		}
		private string m_sprocketPrefabName;
		private GameObject m_parentObject;
		private SprocketInitialPosition m_initialPosition;
		private Vector3 m_position;
		private string m_name;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="ZENLALIA.Flow.CreateSprocket"/> class.
		/// </summary>
		/// <param name="_sprocketPrefabName">Sprocket prefab name.</param>
		/// <param name="_parentObject">Parent object on which to add the sprocket. If null, a default object will be used to add the sprocket.</param>
		/// <param name="_initialPosition">Initial position of the sprocket before movement begins.</param>
		/// <param name="_name">Name to apply to sprocket object. If null, the sprocket's name will be used.</param>
		/// <param name="_position">Position where to add the sprocket in when added screen. Only used if needed per initial position.</param>
		public CreateSprocket(string _sprocketPrefabName, GameObject _parentObject, SprocketInitialPosition _initialPosition, string _name = null, Vector3 _position = new Vector3())
		{
			// The position is used only for OnScreen.
			m_sprocketPrefabName = _sprocketPrefabName;
			m_parentObject = _parentObject;
			m_initialPosition = _initialPosition;
			m_position = _position;
			m_name = _name;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ZENLALIA.Flow.CreateSprocket"/> class.
		/// </summary>
		/// <param name="_sprocketPrefabName">Sprocket prefab name.</param>
		/// <param name="_initialPosition">Initial position of the sprocket before movement begins.</param>
		/// <param name="_name">Name to apply to sprocket object. If null, the sprocket's 
		/// name will be used.</param>
		/// <param name="_position">Position where to add the sprocket in when added screen. Only used if needed per initial position.</param>
		public CreateSprocket(string _sprocketPrefabName, SprocketInitialPosition _initialPosition, string _name = null, Vector3 _position = new Vector3()) :
			this(_sprocketPrefabName, null, _initialPosition, _name, _position)
		{
		}
		
		/// <summary>
		/// The whole creation is synchronous, so the action finishes right after it.
		/// </summary>
		protected override void ExecuteNow ()
		{
			CreateSprocketPrefab();
			Finish();
		}

		private void CreateSprocketPrefab()
		{
			// With no parent given, the current scene's game object becomes the parent.
			if(null == m_parentObject)
			{
				MonoBehaviour currentScene = Scenes.Scenes.Instance.CurrentScene as MonoBehaviour;
				m_parentObject = currentScene.gameObject;
			}

			if(null == m_parentObject)
			{
				Logger.Error("Parent object cannot be found, so Sprocket cannot be added to the scene");
			}
			// An existing child with this name is reused rather than creating a second sprocket.
			Transform sprocketTransform = String.IsNullOrEmpty(m_name) ? null : m_parentObject.transform.Find(m_name);
			if (sprocketTransform != null)
			{
				// bring the sprocket from offscreen to onscreen and make sure it's visible (not transparent)
				Position(sprocketTransform.gameObject, m_initialPosition);
				// Reset alpha so a sprocket left faded out by earlier steps becomes visible again.
				sprocketTransform.GetComponent<UIRect>().alpha = 1f;
				return;
			}
			// The prefab is loaded from a Resources folder by name.
			GameObject sprocketPrefab = Resources.Load<GameObject>(m_sprocketPrefabName);
			GameObject newSprocketGO = NGUITools.AddChild(m_parentObject, sprocketPrefab);
			// Lets the holiday manager adjust the newly created tutorial sprocket.
			HolidayMgr.Instance.UpdateTutorialSprocket(newSprocketGO);

			// Without a name the instantiated object keeps the name Unity gives it.
			if(!String.IsNullOrEmpty(m_name))
			{
				newSprocketGO.name = m_name;
			}
			Position(newSprocketGO, m_initialPosition);
		}

		/// <summary>
		/// Shifts left by half the screen width plus an offset from Vars, e.g. 480 + 100 moves it
		/// 580 units left.
		/// </summary>
		private void PositionLeft(GameObject _sprocket)
		{
			// extra bit so that sprocket is completely off screen
			float xOffset = Vars.i.GetFloat("sprocket_x_offset");
			Vector3 pos = _sprocket.transform.localPosition;
			pos.x -= ResolutionHelper.currentHalfScreenWidth + xOffset;
			_sprocket.transform.localPosition = pos;
		}

		private void PositionOnScreen(GameObject _sprocket, Vector3 _position)
		{
			_sprocket.transform.localPosition = _position;
		}

		/// <summary>
		/// Positions are applied relative to the parent, as local coordinates.
		/// </summary>
		private void Position(GameObject _sprocket, SprocketInitialPosition _initialPosition)
		{
			switch(_initialPosition)
			{
				case SprocketInitialPosition.OnScreen:
				PositionOnScreen(_sprocket, m_position);
					break;

				case SprocketInitialPosition.LeftOfScreen:
				PositionLeft(_sprocket);
					break;

				case SprocketInitialPosition.UnderScreen:
				    break;

				case SprocketInitialPosition.RightOfScreen:
				    break;

				case SprocketInitialPosition.AboveScreen:
				    break;

				default:
				    break;
			}
		}

	}
}
