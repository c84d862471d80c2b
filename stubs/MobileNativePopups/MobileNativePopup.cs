// Stand-in for the Mobile Native Popups plugin: a popup is only recorded as open (no device draws it) until Answer is called for it, as the user's press.
using System.Collections.Generic;

public abstract class MobileNativePopup
{
	private static readonly List<MobileNativePopup> open = new List<MobileNativePopup>();

	protected MobileNativePopup(string title, string message)
	{
		Title = title;
		Message = message;
	}

	/// <summary>The popups shown and not answered yet, oldest first.</summary>
	public static IList<MobileNativePopup> Open
	{
		get { return open.AsReadOnly(); }
	}

	public string Title { get; private set; }
	public string Message { get; private set; }

	protected void Show()
	{
		if(!open.Contains(this)) { open.Add(this); }
	}

	/// <summary>Closes the popup as if the user pressed the button that gives this result.</summary>
	public void Answer(MNDialogResult result)
	{
		if(open.Remove(this)) { Complete(result); }
	}

	protected abstract void Complete(MNDialogResult result);
}
