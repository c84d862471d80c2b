/*
 * Registers back and menu hardware key handlers while the overlay exists and removes them on
 * destroy; both handlers only write a debug line naming the overlay.
 */
using UnityEngine;
using ValleRia.Application;
using ValleRia.Logging;

public class BlockingOverlay : MonoBehaviour
{
#region Unity lifecycle

    private void Awake()
    {
        HardKeyInput.instance.AddBackHandler(OnKeyBack);
        HardKeyInput.instance.AddMenuHandler(OnKeyMenu);
    }

    private void OnDestroy()
    {
        // Removed here so the input singleton keeps no delegates pointing at a destroyed overlay.
        HardKeyInput.instance.RemoveBackHandler(OnKeyBack);
        HardKeyInput.instance.RemoveMenuHandler(OnKeyMenu);
    }

#endregion


#region Private Functions

    private void OnKeyBack()
    {
        ValleRia.Logging.Logger.Debug("Hardware back key captured by BlockingOverlay: " + this);
    }
    
    private void OnKeyMenu()
    {
        ValleRia.Logging.Logger.Debug("Hardware menu key captured by BlockingOverlay: " + this);
    }
#endregion
}
