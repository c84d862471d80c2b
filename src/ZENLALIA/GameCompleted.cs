/*
 * Defines the event with the type string GameCompleted. It carries the GameResultInfo given at
 * construction, read-only through Results.
 */
using ValleRia.Events;


namespace ZENLALIA
{
    namespace Mediator
    {
        namespace Events
        {
            public class GameCompleted : Event
            {
				public const string EVENT_ID = "GameCompleted";
				
                private GameResultInfo m_results;


                public GameCompleted(GameResultInfo _results)
                    : base(EVENT_ID)
                {
                    m_results = _results;
                }



                public GameResultInfo Results
                {
                    get { return m_results; }
                }

            }

        }
    }

}
