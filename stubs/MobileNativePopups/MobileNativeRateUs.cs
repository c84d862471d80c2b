// Stand-in for the Mobile Native Popups plugin: a rate-us popup (rate, later, no), shown by Start.
using System;

public class MobileNativeRateUs : MobileNativePopup
{
	public event Action<MNDialogResult> OnComplete;

	public MobileNativeRateUs(string title, string message, string yes, string later, string no) : base(title, message)
	{
	}

	public void Start()
	{
	}
}
