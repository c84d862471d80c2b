// Stand-in for the NGUI widget library: the UI event camera and the touch state it keeps (set by whoever delivers the touches).
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
	/// <summary>
	/// One touch (or the mouse) and the object under it.
	/// </summary>
	public class MouseOrTouch
	{
		public GameObject current;
	}

	public static BetterList<UICamera> list = new BetterList<UICamera>();

	/// <summary>
	/// The camera sending the event being handled, if any.
	/// </summary>
	public static UICamera current;

	public static MouseOrTouch currentTouch = new MouseOrTouch();
	public static GameObject hoveredObject;
	public static Vector2 lastTouchPosition = Vector2.zero;
	public static Vector3 lastWorldPosition = Vector3.zero;
	public static int touchCount = 0;

	/// <summary>
	/// For each touch since the list was last cleared, every object it hit.
	/// </summary>
	public static List<List<GameObject>> lastTouchObjects = new List<List<GameObject>>();

	public bool useTouch = true;
	public bool allowMultiTouch = true;
	public bool multiTargetTouches = false;

	/// <summary>
	/// The layers whose objects get events; by default the "UI" layer (5), which NGUI's widgets live on.
	/// </summary>
	public LayerMask singleEventReceiverMask = 1 << 5;

	public static Camera mainCamera
	{
		get { return list.size > 0 ? list[0].GetComponent<Camera>() : null; }
	}

	/// <summary>
	/// The lowest layer in the event mask of the current camera (else the first one).
	/// </summary>
	public static int GetCurrentSingleEventLayer()
	{
		UICamera cam = current;
		if (cam == null && list.size > 0) cam = list[0];
		if (cam == null) return 0;
		int mask = cam.singleEventReceiverMask.value;
		for (int i = 0; i < 32; ++i)
		{
			if ((mask & (1 << i)) != 0) return i;
		}
		return cam.gameObject.layer;
	}

	void OnEnable()
	{
		list.Add(this);
	}

	void OnDisable()
	{
		list.Remove(this);
	}
}
