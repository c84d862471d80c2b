/*
 * Builds IActions that create, show, tap and hide tutorial hands, which are addressed by name.
 * When no name is given, the name defaults to "TutorialHand". Creation places the prefab under the
 * current scene's GameObject. The show, tap and hide actions then find the hand by the same name.
 */
using ValleRia.Actions;
using UnityEngine;

namespace ZENLALIA.Flow
{
	public static class TutorialHandActionFactory
	{
		private const string kHandPrefab = "Prefabs/Tutorial/TutorialHand";

		private const string kHandName = "TutorialHand";

		private static float m_showDuration;

		public static IAction GetCreateHand(TutorialHand.Orientation _orientation = TutorialHand.Orientation.Right, float _alpha = 0f, Vector3 _position = default(Vector3), string _name = null)
		{
			return new CreateTutorialHand("Prefabs/Tutorial/TutorialHand", GetCurrentScene(), _orientation, _alpha, _position, GetHandName(_name));
		}

		public static IAction GetShowHand(Vector3 _position, bool _ignoreWidgetChildren = false, string _name = null)
		{
			return new ShowTutorialHand(GetHandName(_name), _position, _ignoreWidgetChildren);
		}

		public static IAction GetShowHand(string _overElementID, float _xOffset = 0f, float _yOffset = 0f, bool _ignoreWidgetChildren = false, string _name = null, float _dur = -1f)
		{
			return new ShowTutorialHand(GetHandName(_name), _overElementID, _xOffset, _yOffset, _ignoreWidgetChildren, _dur);
		}

		public static IAction GetShowTap(double _delaySec = 0.0, int _loops = 0, string _handName = null)
		{
			TutorialHandTap tutorialHandTap = new TutorialHandTap(GetHandName(_handName), _loops);
			// A positive delay wraps the tap in a sequence so that it starts after a Delay. A zero
			// or negative delay returns the tap alone.
			if (_delaySec > 0.0)
			{
				return new SequencialCompositeAction(new Delay(_delaySec), tutorialHandTap);
			}
			return tutorialHandTap;
		}

		public static IAction GetStopTap(string _handName = null)
		{
			return new StopTutorialHandTap(_handName);
		}

		public static IAction GetHideHand(float _dur = -1f, string _handName = null)
		{
			// The tap is stopped before the hand is hidden, and both steps run in sequence.
			return new SequencialCompositeAction(GetStopTap(_handName), new HideTutorialHand(GetHandName(_handName), _dur, true));
		}

		public static IAction GetHideHandInstantly(string _handName = null)
		{
			// A duration of 0 is passed to the hide.
			return GetHideHand(0f, _handName);
		}

		public static IAction GetMoveTo(GameObject _hand)
		{
			return null;
		}

		private static GameObject GetCurrentScene()
		{
			// If the current scene is not a MonoBehaviour, the cast gives null and reading
			// gameObject throws a NullReferenceException.
			MonoBehaviour monoBehaviour = Scenes.Scenes.Instance.CurrentScene as MonoBehaviour;
			return monoBehaviour.gameObject;
		}

		private static string GetHandName(string _handName)
		{
			// A null or empty name falls back to the default, so GetShowHand(position) targets
			// "TutorialHand".
			if (!string.IsNullOrEmpty(_handName))
			{
				return _handName;
			}
			return "TutorialHand";
		}
	}
}
