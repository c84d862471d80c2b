/*
 * Removes itself on waking, so the component does nothing.
 */
using UnityEngine;

public class MiniGameTester : MonoBehaviour {

	void Awake() {
		Destroy(this);
	}

	
}
