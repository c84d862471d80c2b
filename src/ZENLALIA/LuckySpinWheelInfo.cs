/*
 * Holds a lucky spin wheel: its creation date and its prize resources in slot order. A wheel is
 * valid only when its date differs from DateTime.MinValue, so the parameterless constructor yields
 * an invalid, empty wheel.
 */
using System;
using System.Collections.Generic;
using ValleRia.Collections;
using Brimenex.Resources;

namespace ZENLALIA
{
    public class LuckySpinWheelInfo
    {
        readonly DateTime m_creationDate;

        /// <summary>
        /// readonly only fixes the reference. The list passed in is stored as is, exposed by
        /// Resources and extended by AddResource, so all three share the same list.
        /// </summary>
        readonly IList<ResourceSnip> m_resources;


        public LuckySpinWheelInfo( DateTime _creationDate, IList<ResourceSnip> _resources )
        {
            m_creationDate = _creationDate;
            m_resources = _resources;
        }

        public LuckySpinWheelInfo( DateTime _creationDate )
            : this( _creationDate, new List<ResourceSnip>() )
        { }

        public LuckySpinWheelInfo()
            : this( DateTime.MinValue )
        { }

        public void AddResource( ResourceSnip _snip )
        {
            m_resources.Add( _snip );
        }

        public DateTime CreationDate
        {
            get
            {
                return m_creationDate;
            }
        }

        public IList<ResourceSnip> Resources
        {
            get
            {
                return m_resources;
            }
        }

        public bool IsValid
        {
            get
            {
                return CreationDate != DateTime.MinValue;
            }
        }

        #region To String

        public override string ToString()
        {
            return string.Format("[LuckySpinWheelInfo: CreationDate={0}, Resources={1}, IsValid={2}]", CreationDate, Resources.Dump(), IsValid); 
        }

        #endregion
    }
}
