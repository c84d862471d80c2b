// Stand-in for the Mobile Native Popups plugin: no device draws a popup and no person answers it, so its callback never runs.
public abstract class MobileNativePopup
{
	protected MobileNativePopup(string title, string message)
	{
	}
}
