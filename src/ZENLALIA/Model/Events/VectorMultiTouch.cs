/*
 * Carries a list of Unity Vector2 touch positions. Vector2 is a struct, so the elements are
 * values, but the list itself is shared by reference.
 */
using System.Collections.Generic;
using UnityEngine;
using ValleRia.Events;

namespace ZENLALIA.Model.Events
{
    public class VectorMultiTouch : Event
    {
        public const string EVENT_ID = "VectorMultiTouch";

        private IList<Vector2> m_touchPositions;

        public VectorMultiTouch(IList<Vector2> _touchPositions)
            : base("VectorMultiTouch")
        {
            m_touchPositions = _touchPositions;
        }

        public IList<Vector2> TouchPositions { get { return m_touchPositions; } }
    }
}
