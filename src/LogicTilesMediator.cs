/*
 * Dispatches the logic-tiles minigame's events by their type string. A single touch goes to the
 * game, and a delayed touch goes to the scene with its touched value. Every other type is ignored,
 * answer events included.
 */
using ValleRia.Events;
using ZENLALIA;

public class LogicTilesMediator : GameMediator
{

   public LogicTilesMediator(MiniGame _game, GameScene _scene) 
        : base(_game, _scene)
    { }

	/*** HANDLE EVENTS */

    private void HandleSingleTouch(ZENLALIA.Events.SingleTouch _event)
	{
		GetMinigame<LogicTilesGame>().ManageTouchAt(_event.Index);
	}

	
	private void HandleLogicTilesDelayedTouch(ZENLALIA.Model.Events.DelayedTouch _event)
    {
		GetScene<LogicTilesScene>().ManageTouchWithDelay(_event.Touched);
	}

 
 	
    protected override void HandleCustomEvent(Event _event)
    {
        if(_event.type == "SingleTouch"){
            HandleSingleTouch(_event as ZENLALIA.Events.SingleTouch);
        }
        else if(_event.type == "DelayedTouch"){
            HandleLogicTilesDelayedTouch(_event as ZENLALIA.Model.Events.DelayedTouch);
        }
        
    }
}
