using System;
/* This file has been prepared for DoxyGen automated documentation generation. */
/*! \file
*   \brief Contains the ZENLALIA.Model.Events.SimulateTimeExtention class declaration and definition.
*/
using ValleRia.Events;

namespace ZENLALIA.Model.Events
{
    /*! \brief This event serves to simulate an extension of play time, *AR02 - Fluent Interface*. */
    public class SimulateTimeExtention : Event
    {
        /// <summary>
        /// Matches the name passed to the base constructor; listeners registered under this
        /// constant only receive this event while the two strings stay equal.
        /// </summary>
        public const string EVENT_ID = "SimulateTimeExtention";

        System.TimeSpan m_extraTime;

        /*! \brief The only constructor, just set up the private members. */
        public SimulateTimeExtention(System.TimeSpan _extraTime)
            : base ("SimulateTimeExtention")
        {
            // Stored as given; a zero or negative span is not rejected here.
            m_extraTime = _extraTime;
        }

        /*! \brief Property giving the extra play time to simulate. */
        public System.TimeSpan ExtraTime { get { return m_extraTime; } }
    }
}
