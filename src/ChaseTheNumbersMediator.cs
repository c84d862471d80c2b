/*
 * Dispatches events for the chase-the-numbers minigame by their type string. Multi-touch input
 * goes to the game, and correct and wrong answer events go to the scene as two separate displays
 * for the touched index. Other event types are ignored.
 */
using ValleRia.Events;
using ZENLALIA;

public class ChaseTheNumbersMediator : GameMediator
{

   public ChaseTheNumbersMediator(MiniGame _game, GameScene _scene) 
        : base(_game, _scene)
    { }

	/*** HANDLE EVENTS */

    private void HandleMultiTouch(ZENLALIA.Events.MultiTouch _event)
	{
		// A multi-touch hands over all of the touched indices in one call.
		GetMinigame<ChaseTheNumbersGame>().ManageTouchAt(_event.Indices);
	}

    private void HandleCorrectAnswer(ZENLALIA.Model.Events.CorrectAnswer _event)
	{
		GetScene<ChaseTheNumbersScene>().DisplayCorrectTouchAt(_event.Index);
	}
	
	private void HandleWrongAnswer(ZENLALIA.Model.Events.WrongAnswer _event)
	{
        GetScene<ChaseTheNumbersScene>().DisplayWrongTouchAt(_event.Index);
	}


    protected override void HandleCustomEvent(Event _event)
    {
        if(_event.type == "MultiTouch"){
            HandleMultiTouch(_event as ZENLALIA.Events.MultiTouch);
        }
        else if(_event.type == "CorrectAnswer"){
            HandleCorrectAnswer(_event as ZENLALIA.Model.Events.CorrectAnswer);
        }
        else if(_event.type == "WrongAnswer"){
           HandleWrongAnswer(_event as ZENLALIA.Model.Events.WrongAnswer);
        }
        
    }

}
