/*
 * Dims the screen around a rectangular hole by placing four strips from the Opaque prefab above,
 * left of, right of and below it, then fading them to a target opacity. The hole comes either from
 * a given Rect or from the measured bounds of a named object's component plus offset and margins.
 * CalculatePositions fills m_opaquePositions and m_opaqueHeight, which Show then uses to place and
 * size the strips. The action finishes after the fade time, or at once if the hole can't be
 * measured.
 */
using System;
using System.Runtime.CompilerServices;
using ZENLALIA.Scenes;
using ValleRia.Actions;
using ValleRia.Logging;
using ValleRia.Scenes;
using UnityEngine;

namespace ZENLALIA.Flow
{
	/// <summary>
	/// Holds a hole given directly. Here x is the left edge, y is the top edge, and height extends
	/// downward from y.
	/// </summary>
	public class RectData
	{
		public readonly Rect rect;

		public RectData(Rect _rect)
		{
			rect = _rect;
		}
	}

	/// <summary>
	/// Holds the offset added to a measured hole and the margins, ordered left, top, right, bottom
	/// in x, y, z, w.
	/// </summary>
	public class WidgetData
	{
		public readonly Vector2 offset;
		public readonly Vector4 margins;

		public WidgetData(Vector2 _offset, Vector4 _margins)
		{
			offset = _offset;
			margins = _margins;
		}
	}

	public class ShowOverlay : AbstractAction
	{
		public const string OVERLAY_NAME = "SemiTransparentOverlay";
		public const float DEFAULT_OPACITY = 0.75f;
		public const float DEFAULT_FADEIN_DUR = 1;

		private string m_objectID;
		private Type m_objectType;		
		private GameObject m_opaque;
		private UIPanel[] m_opaqueObjects;
		private Vector3[] m_opaquePositions;
		private int m_opaqueHeight;

		private RectData m_rectData;
		private WidgetData m_widgetData;

		private TimeSpan m_fadeDur;
		private TimeSpan m_fadeDelay = TimeSpan.Zero;
		private Interpolation.type m_fadeEasing = Interpolation.type.SineOut;
		private float m_targetOpacity = DEFAULT_OPACITY;

		private bool m_excludeObjectChildren;
		private bool m_blockTouches  = true;


		
		/// <summary>
		/// Widget-based form. Children are excluded while measuring, and UIWidget is the component
		/// looked up unless SetObjectType changes it.
		/// </summary>
		public ShowOverlay(string _panelName, float _fadeDurSec = DEFAULT_FADEIN_DUR, float _xOffset = 0, float _yOffset = 0, 
		                   float _leftMargin = 0, float _topMargin = 0, float _rightMargin = 0, float _bottomMargin = 0)
		{
			m_objectID = _panelName;
			m_objectType = typeof(UIWidget);			
			m_fadeDur = TimeSpan.FromSeconds(_fadeDurSec);
			m_excludeObjectChildren = true;

			m_widgetData = new WidgetData(new Vector2(_xOffset, _yOffset), 
			                              new Vector4(_leftMargin, _topMargin, _rightMargin, _bottomMargin));
		}

		public ShowOverlay(string _panelName, Vector2 _offset, Vector4 _margins, float _fadeDurSec = DEFAULT_FADEIN_DUR)
		{
			m_objectID = _panelName;
			m_objectType = typeof(UIWidget);			
			m_fadeDur = TimeSpan.FromSeconds(_fadeDurSec);
			m_excludeObjectChildren = true;

			m_widgetData = new WidgetData(_offset, _margins);
		}

		/// <summary>
		/// Rect-based form: it sets no object name and no widget data, and CalculatePositions takes
		/// the rect branch because m_rectData is set.
		/// </summary>
		public ShowOverlay(Rect _rect, float _fadeDurSec = DEFAULT_FADEIN_DUR)
		{
			m_rectData = new RectData(_rect);
			m_objectType = typeof(UIWidget);
			m_fadeDur = TimeSpan.FromSeconds(_fadeDurSec);
		}

        /// <summary>
        /// These setters only change fields that are read when the action executes, so they take
        /// effect only if called before Execute.
        /// </summary>
        public void SetObjectType(Type _type)
        {
            m_objectType = _type;
        }

		public void SetBlockTouches(bool _block)
		{
			m_blockTouches = _block;
		}

        public void SetFadeInDelay(TimeSpan _delay)
        {
            m_fadeDelay = _delay;
        }

        public void SetFadeInDuration(TimeSpan _dur)
        {
            m_fadeDur = _dur;
        }

        public void SetFadeInEasing(Interpolation.type _easing)
        {
            m_fadeEasing = _easing;
        }

        public void SetOpacity(float _factor)
        {
            m_targetOpacity = _factor;
        }

		public void SetExcludeObjectChildren(bool _exclude)
		{
			m_excludeObjectChildren = _exclude;
		}
		
		
		/// <summary>
		/// Only the widget path can report failure; in that case no overlay is built and the action
		/// ends at once.
		/// </summary>
		protected override void ExecuteNow()
		{			
			bool positionsCalculated = CalculatePositions();
			
			if (positionsCalculated)
			{
			    Show();
			}
			else
			{
			    Finish();
			}
		}

		private bool CalculatePositions()
		{			
			if (m_rectData != null)
			{
				return CalculatePositionsFromRect(m_rectData.rect);
			}
			
			return CalculatePositionsFromWidget(m_widgetData.offset, m_widgetData.margins);
		}
		
		private void Show()
		{			
			AddOpaqueToScene();
			PositionOpaqueObjects();
			ResizeOpaqueObjects();
		    // The delay is counted inside the total duration. With a 1 s duration and a 0.25 s
		    // delay, each strip waits 0.25 s and fades for 0.75 s, and the action finishes at 1 s.
		    float delay = (float) m_fadeDelay.TotalSeconds;
			float xTotalDur = GetTotalDur();
			for (int i = 0; i < m_opaqueObjects.Length; i++)
			{
			    Anims.Perform(m_opaqueObjects[i], new Anims.Delay(delay), new Anims.ActionEase(new Anims.FadeTo(xTotalDur - delay, m_targetOpacity), m_fadeEasing));

				// Each strip's 2D box collider is enabled or disabled according to
				// SetBlockTouches, which defaults to blocking.
				BoxCollider2D boxCollider = m_opaqueObjects[i].GetComponentInChildren<BoxCollider2D>();
				boxCollider.enabled = ShouldCaptureTouches();
			}

            // Finish is deferred until the fade time has passed, so anything waiting on this
            // action waits for the fade.
            new SequencialCompositeAction(new Delay(xTotalDur), new DelegateAction(Finish)).Execute();
		}
		
		private void AddOpaqueToScene()
		{
			MonoBehaviour currentScene = ZENLALIA.Scenes.Scenes.Instance.CurrentScene as MonoBehaviour;
			
			GameObject sceneObject = currentScene.gameObject;
			GameObject opaquePrefab = Resources.Load<GameObject>("Prefabs/Instructions/Opaque");
			
			m_opaque = NGUITools.AddChild(sceneObject, opaquePrefab);
			m_opaque.transform.localPosition = new Vector3(0, 0, Vars.i.GetFloat("opaque_overlay_z"));
			m_opaque.name = OVERLAY_NAME;
			
			// The code expects exactly four panels, one per strip, matched by index to
			// m_opaquePositions: 0 top, 1 left, 2 right, 3 bottom.
			m_opaqueObjects = m_opaque.transform.GetComponentsInChildren<UIPanel>();
		}
		
		private void PositionOpaqueObjects()
		{
			for (int i = 0; i < m_opaqueObjects.Length; ++i)
			{
				m_opaqueObjects[i].transform.localPosition = m_opaquePositions[i];
			}

			// The side strips span only the hole's height. The top and bottom strips get their
			// heights in ResizeOpaqueObjects.
			GetObjByIndex(1).height = m_opaqueHeight;
			GetObjByIndex(2).height = m_opaqueHeight;			
		}
		private void ResizeOpaqueObjects()
		{
			UIWidget firstObj = GetObjByIndex(0);
			firstObj.width = (int)(ResolutionHelper.currentScreenWidth + 2000);
			firstObj.height = (int)(ResolutionHelper.playableHeight - m_opaquePositions[0].y);

			UIWidget secondObj = GetObjByIndex(1);
			// With a screen width of 1000, the top strip is 3000 wide. A hole from x = -110 to 110
			// then gives 1500 - 110 = 1390 for each side strip, which together make the full width
			// less the hole's 220.
			secondObj.width = (int)((firstObj.width * 0.5f) + (m_opaquePositions[1].x));

			UIWidget thirdObj = GetObjByIndex(2);
			thirdObj.width = (int)((firstObj.width * 0.5f) - (m_opaquePositions[2].x));

			UIWidget fourthObj = GetObjByIndex(3);
			fourthObj.width = (int)(ResolutionHelper.currentScreenWidth + 2000);
			fourthObj.height = (int)(ResolutionHelper.playableHeight + m_opaquePositions[3].y);
		}

		private float GetTotalDur()
		{
		    // At any speed other than Normal, the fade and the wait before Finish are both zero.
		    return ExecutionSpeed == ExecutionSpeed.Normal ? ((float) m_fadeDur.TotalSeconds) : 0;
		}

        private bool ShouldCaptureTouches()
		{
			return m_blockTouches;
		}

		private UIWidget GetObjByIndex(int _index)
		{
			return m_opaqueObjects[_index].transform.GetChild(0).GetComponent<UIWidget>();
		}

		private bool CalculatePositionsFromWidget(Vector2 _offset, Vector4 _margin)
		{			
			MonoBehaviour objectToAdjustTo;

			try
			{
				// A missing object makes GetComponent throw, which is logged and rethrown. An
				// object lacking the component, or whose component is not a MonoBehaviour, gives
				// null below instead.
				objectToAdjustTo = GameObject.Find(m_objectID).GetComponent(m_objectType) as MonoBehaviour;
			}
			catch (Exception _e)
			{
				Logger.Error(string.Format("Provided game object with name '{0}' is null. Cannot create overlay over it. " +
						                             "This could be an issue (probably not an issue if the scene " +
						                             "or a panel was added in the meantime)", m_objectID));
				throw _e;
			}
			
			if (objectToAdjustTo == null)
			{
				Logger.Error(string.Format("Provided game object with name '{0}' is null. Cannot create overlay over it.", m_objectID));
				return false;
			}

			if (m_excludeObjectChildren)
			{
				// Children are switched off while measuring so the bounds cover the object itself.
				// Every return after this point switches them back on.
				SetChildrenActive(objectToAdjustTo.transform, false);	
			}
			
			if (UICamera.mainCamera == null || UICamera.mainCamera.transform == null)
			{
				Logger.Error(string.Format("UICamera.mainCamera is null. Cannot create overlay over '{0}'.", m_objectID));
				if (m_excludeObjectChildren)
				{
					SetChildrenActive(objectToAdjustTo.transform, true);
				}
				return false;
			}

			Bounds objectBounds = NGUIMath.CalculateRelativeWidgetBounds(UICamera.mainCamera.transform, objectToAdjustTo.transform);
			
			float halfWidth = objectBounds.size.x * 0.5f;
			float halfHeight = objectBounds.size.y * 0.5f;
			float width = objectBounds.size.x;
			float height = objectBounds.size.y;

			if (m_excludeObjectChildren)
			{
				SetChildrenActive(objectToAdjustTo.transform, true);	
			}

			// For example, bounds centred at (0, 0) with size (200, 100), margins of 10 on every
			// side and no offset give x = -110, y = 60, width 220 and height 120.
			Rect rectFromBounds = new Rect(objectBounds.center.x - halfWidth - _margin.x + _offset.x,
                                  objectBounds.center.y + halfHeight + _margin.y + _offset.y,
                                  width + _margin.x + _margin.z, height + _margin.y + _margin.w);
			
			return CalculatePositionsFromRect(rectFromBounds);
		}

		private bool CalculatePositionsFromRect(Rect _rect)
		{			
			m_opaquePositions = new Vector3[4];

			// With that rect, the top strip sits at y 60, the left strip at x -110, the right
			// strip at x 110 and the bottom strip at y -60.
			m_opaquePositions[0] = new Vector3(0, _rect.y, 0);
			m_opaquePositions[1] = new Vector3(_rect.x, m_opaquePositions[0].y, 0);
			m_opaquePositions[2] = new Vector3(_rect.x + _rect.width, m_opaquePositions[0].y, 0);
			m_opaquePositions[3] = new Vector3(0, _rect.y - _rect.height, 0);

			m_opaqueHeight = (int)_rect.height;
			
			return true;
		}
		
		private void SetChildrenActive(Transform _transform, bool _enable)
		{
			for (int i = 0; i < _transform.childCount; ++i)
			{
				_transform.GetChild(i).gameObject.SetActive(_enable);
			}
		}
	}
}
