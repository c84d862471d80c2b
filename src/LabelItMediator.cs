/*
 * Dispatches the label-it minigame's events by their type string. A single touch goes to the game
 * by button index and a delayed touch goes to the scene. No answer events are handled here.
 */
using ValleRia.Events;
using ZENLALIA;

public class LabelItMediator : GameMediator
{
   public LabelItMediator(MiniGame _game, GameScene _scene) 
        : base(_game, _scene)
    { }

	/*** HANDLE EVENTS */

    private void HandleSingleTouch(ZENLALIA.Events.SingleTouch _event)
	{
		GetMinigame<LabelItGame>().TouchAtButtonIndex(_event.Index);
	}

	
	private void HandleLabelItDelayedTouch(ZENLALIA.Model.Events.DelayedTouch _event)
    {
		// Fetches the scene as the base GameScene type rather than as a game-specific scene class.
		GetScene<GameScene>().ManageTouchWithDelay(_event.Touched);
	}


    protected override void HandleCustomEvent(Event _event)
    {
        if(_event.type == "SingleTouch"){
            HandleSingleTouch(_event as ZENLALIA.Events.SingleTouch);
        }
        else if(_event.type == "DelayedTouch"){
            HandleLabelItDelayedTouch(_event as ZENLALIA.Model.Events.DelayedTouch);
        }
        
    }

}
