/*
 * Extends the session view with control calls for setting the minigames and for starting,
 * advancing, restarting and exiting.
 */
using System.Collections.Generic;

namespace ZENLALIA
{
    public interface IPlaySession : IPlaySessionInfoProvider
    {
        void SetMinigames(IList<string> _games);
        void StartSession();
        void StartGame();
        void NextGame();
        void Restart();
        void Exit();
    }
}
