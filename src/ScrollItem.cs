/*
 * Base list entry whose virtual hooks default to unlocked, with SetParams only calling
 * UpdateStatus.
 */
using UnityEngine;

public class ScrollItem : MonoBehaviour {
    public virtual bool IsLocked() { return false; }
    public virtual void SetParams(string itemId, string iconId = "") { UpdateStatus(); }
    public virtual void UpdateStatus() { }
}
