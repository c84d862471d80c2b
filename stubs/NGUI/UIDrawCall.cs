// Stand-in for the NGUI widget library: draw calls, of which a renderer-less stand-in has none.
using UnityEngine;

public class UIDrawCall : MonoBehaviour
{
	public delegate void OnRenderCallback(Material mat);

	/// <summary>
	/// Frees the draw calls that no panel uses; nothing is drawn here, so there are none to free.
	/// </summary>
	public static void ReleaseInactive() { }
}
