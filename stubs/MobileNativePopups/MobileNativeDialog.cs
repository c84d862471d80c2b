// Stand-in for the Mobile Native Popups plugin: a yes/no dialog, shown on creation.
using System;

public class MobileNativeDialog : MobileNativePopup
{
	public event Action<MNDialogResult> OnComplete;

	public MobileNativeDialog(string title, string message, string yes, string no) : base(title, message)
	{
	}
}
