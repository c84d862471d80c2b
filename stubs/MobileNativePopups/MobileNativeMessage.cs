// Stand-in for the Mobile Native Popups plugin: a message with one button, shown on creation.
using System;

public class MobileNativeMessage : MobileNativePopup
{
	public event Action OnComplete;

	public MobileNativeMessage(string title, string message, string ok) : base(title, message)
	{
	}
}
