/*
 * Sets the immediate-mode GUI matrix so layouts drawn for a base resolution stretch to fit the
 * real screen, and resets it afterwards.
 */
using UnityEngine;

public class GUI2 : GUI
{
	public static void ScaleGUI()
	{
		ScaleGUI(1);
	}

	public static void ScaleGUI(float mult)
	{
		// The multiplier shrinks the base size; with mult 2 the base is halved, so content is
		// drawn twice as large.
		float baseWidth = ResolutionHelper.currentScreenWidth / mult;
		float baseHeight = ResolutionHelper.currentScreenHeight / mult;
		Vector2 res = new Vector2( Screen.width / baseWidth, Screen.height / baseHeight );
		Matrix4x4 newGUIMatrix = Matrix4x4.identity;
		// X and Y are scaled on their own, so the aspect ratio is not kept.
		newGUIMatrix.SetTRS (Vector3.one, Quaternion.identity, new Vector3 (res.x, res.y, 1));
		GUI.matrix = newGUIMatrix;
	}

	public static void ScaleGUI(float baseWidth, float baseHeight)
	{
		Vector2 res = new Vector2( Screen.width / baseWidth, Screen.height / baseHeight );
		Matrix4x4 newGUIMatrix = Matrix4x4.identity;
		newGUIMatrix.SetTRS (Vector3.one, Quaternion.identity, new Vector3 (res.x, res.y, 1));
		GUI.matrix = newGUIMatrix;
	}
	
	public static void ResetGUI()
	{
		GUI.matrix = Matrix4x4.identity;
	}
}
