/// <summary>
/// A landing page with no slider of its own. Enabling it turns touch on, shows the object, tells
/// the connection the store is being entered and refreshes the token label two seconds later, while
/// its buttons open other pages by dispatching an open-page event.
/// </summary>
public class StoreMainPage : StorePage
{
	//---------------------------------------------------------------//

	protected override void InitializeCustom()
	{
		if(!initialized)
		{
			initialized = true;
		}
	}

	protected override void EnableCustom()
	{
		isTouchEnabled = true;
		gameObject.SetActive(true);
		Anims.Perform(gameObject, new Anims.Action[]{new Anims.Delay(2f), new Anims.Callback(() => 
		{
			UpdateTokens();
		})});

		ZENLALIA.ZENLALIAConnection.Instance.EnteringStore();
	}

	protected override void DisableCustom()
	{
		isTouchEnabled = false;
		gameObject.SetActive(false);
	}
	
	public void OpenPage(UnityEngine.GameObject page)
	{
		SoundManager.instance.PlaySoundOnce(SND_BUTTON_CLICK);
		OpenStorePage(page);
	}

	public override string GetTitleName()
	{
		return "title-store";
	}
}
