/*
 * Dispatches events for the directions minigame by their type string: touches go to the game, and
 * answer and delayed-touch events go to the scene. Item sprites make a round trip. A request event
 * asks the scene to dispatch its sprite info, and a DirectionsItemSprites event hands the sprites
 * it carries to the game.
 */
using ValleRia.Events;
using ZENLALIA;

public class DirectionsMediator : GameMediator
{
    public DirectionsMediator(MiniGame _game, GameScene _scene) 
        : base(_game, _scene)
    { }

	// HANDLE EVENTS ////////////////////////////////////////////////////////////////

    private void HandleSingleTouch(ZENLALIA.Events.SingleTouch _event)
	{
		GetMinigame<DirectionsGame>().ManageTouchAt(_event.Index);
	}
	
	private void HandleCorrectAnswer(ZENLALIA.Model.Events.CorrectAnswer _event)
	{
		// Correct and wrong answers share this same scene call with the button index.
		GetScene<DirectionsScene>().ButtonPressedAt(_event.Index);
	}
	
	private void HandleWrongAnswer(ZENLALIA.Model.Events.WrongAnswer _event)
	{
		GetScene<DirectionsScene>().ButtonPressedAt(_event.Index);
	}
	
	private void HandleDirectionsDelayedTouch(ZENLALIA.Model.Events.DelayedTouch _event)
    {
		GetScene<DirectionsScene>().ManageTouchWithDelay(_event.Touched);
	}
	
	private void HandleDirectionsRequestItemSprites(ZENLALIA.Model.Events.DirectionsRequestItemSprites _event)
	{
		// The request event's payload is not read. The scene is only told to dispatch its item
		// sprite info.
		GetScene<DirectionsScene>().DispatchItemSpriteInfo();
	}
	
	private void HandleDirectionsItemSprites(ZENLALIA.Model.Events.DirectionsItemSprites _event)
	{
		// Sprites come from the scene side and go to the game, which is the reverse of the
		// direction the answer events take.
		GetMinigame<DirectionsGame>().OnItemSpritesTaken(_event.Sprites);
	}



    protected override void HandleCustomEvent(Event _event)
    {
        if(_event.type == "SingleTouch"){
            HandleSingleTouch(_event as ZENLALIA.Events.SingleTouch);
        }
        else if(_event.type == "CorrectAnswer"){
            HandleCorrectAnswer(_event as ZENLALIA.Model.Events.CorrectAnswer);
        }
        else if(_event.type == "WrongAnswer"){
            HandleWrongAnswer(_event as ZENLALIA.Model.Events.WrongAnswer);
        }
        else if(_event.type == "DelayedTouch"){
            HandleDirectionsDelayedTouch(_event as ZENLALIA.Model.Events.DelayedTouch);
        }
        else if(_event.type == "DirectionsRequestItemSprites"){
            HandleDirectionsRequestItemSprites(_event as ZENLALIA.Model.Events.DirectionsRequestItemSprites);
        }
        else if(_event.type == "DirectionsItemSprites"){
            HandleDirectionsItemSprites(_event as ZENLALIA.Model.Events.DirectionsItemSprites);
        }
        
    }

}
