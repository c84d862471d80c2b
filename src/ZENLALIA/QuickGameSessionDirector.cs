/*
 * Director for a single-game session. Start shows the instructions for the session's only game;
 * starting from the instructions begins the session, and becoming ready to start launches the
 * game.
 */
using ZENLALIA.Flow;
using ValleRia.Actions;

namespace ZENLALIA
{
    public class QuickGameSessionDirector : AbstractSessionDirector
    {

        public QuickGameSessionDirector(IPlaySession _session, IAction _gobackAction)
            : base(_session, _gobackAction)
        {

        }

        public override void Start()
        {
            ShowInstructions(GameID, SprocketActionFactory.GetMinigameInstructionsAction(GameID), true);
        }

        protected override void HandleReadyToStartGame()
        {
            StartGame();
        }

        protected override void HandleInstructionsStartGame()
        {
            StartSession();
        }

        string GameID
        {
            get
            {
                // The game id is always the first entry of the session's game list, so the session
                // must hold at least one game.
                return Session.AllGames[0];
            }
        }
    }
}
