/*
 * Connects the anagram minigame with its scene by dispatching events on their type string. A
 * single touch goes to the game by button index, while correct-answer, wrong-answer and
 * delayed-touch events go to the scene. Event types not listed here are ignored.
 */
using ValleRia.Events;
using ZENLALIA;

public class AnagramsMediator : GameMediator
{
	public AnagramsMediator(MiniGame _game, GameScene _scene) 
        : base(_game, _scene)
    { }

	// HANDLE EVENTS ////////////////////////////////////////////////////////////////

    private void HandleSingleTouch(ZENLALIA.Events.SingleTouch _event)
	{
		GetMinigame<AnagramGame>().TouchAtButtonIndex(_event.Index);
	}
	
	private void HandleCorrectAnswer(ZENLALIA.Model.Events.CorrectAnswer _event)
	{
		// Correct and wrong answers end in the same scene call, and only the button index is
		// passed on.
		GetScene<AnagramScene>().ButtonPressedAtIndex(_event.Index);
	}
	
	private void HandleWrongAnswer(ZENLALIA.Model.Events.WrongAnswer _event)
	{
		GetScene<AnagramScene>().ButtonPressedAtIndex(_event.Index);
	}
	
	private void HandleAnagramsDelayedTouch(ZENLALIA.Model.Events.DelayedTouch _event)
	{
		GetScene<AnagramScene>().ManageTouchWithDelay(_event.Touched);
	}




    /// <summary>
    /// Compares the event's type string, then casts with as to the class that matches it.
    /// </summary>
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
            HandleAnagramsDelayedTouch(_event as ZENLALIA.Model.Events.DelayedTouch);
        }
        
    }

}
