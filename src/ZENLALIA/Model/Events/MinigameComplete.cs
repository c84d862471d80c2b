/* This file has been prepared for DoxyGen automated documentation generation. */
using ValleRia.Events;

namespace ZENLALIA.Model.Events
{
   /*! \brief An event letting the game know that the game has ended.
    *
    * It carries the results of the finished minigame.
    * */
    public class MinigameComplete : Event
    {
        /// <summary>
        /// Must match the base constructor literal for listeners keyed on this constant.
        /// </summary>
        public const string EVENT_ID = "MinigameComplete";
       
        private GameResultInfo m_results;

        public MinigameComplete(GameResultInfo _results)
            : base("MinigameComplete")
        {
            // The result object is held by reference; handlers see any later change to it.
            m_results = _results;
        }

        public GameResultInfo Results { get { return m_results; } }
    }
}
