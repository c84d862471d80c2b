using System;
using System.Collections.Generic;

using ValleRia.Events;
using ValleRia.Serialization;

namespace Brimenex.Commands
{
	/// <summary>
	/// Basic command.
	/// Holds a type, and a parameter class which is a derived class from AbstractCommandParams.
	/// </summary>
	public class BasicCommand : ISerializable
    {
		const string TypeKey = "type";
		const string ParamsKey = "parameters";

		private string m_type;
		private AbstractCommandParams m_params;
        private bool m_offline;
        private int m_offlineID;

        /// <summary>
        /// Marks a command never given an offline slot; hasBeenExecutedOffline needs an ID other
        /// than this.
        /// </summary>
        public const int INVALID_OFFLINE_ID = -1;

        public BasicCommand(string _type)
        {
            m_type = _type;
            m_params = null;
            m_offline = false;
            m_offlineID = INVALID_OFFLINE_ID;
        }

        public BasicCommand(string _type, AbstractCommandParams _params)
        {
            m_type = _type;
            m_params = _params;
            m_offline = false;
            m_offlineID = INVALID_OFFLINE_ID;
        }

		/// <summary>
		/// Gets the type.
		/// </summary>
		/// <value>The type.</value>
		public string type
        {
			get
            {
				return m_type;
			}
		}

		/// <summary>
		/// Gets or sets the parameters.
		/// </summary>
		/// <value>The parameters.</value>
		public AbstractCommandParams parameters
        {
			get
            {
				return m_params;
			}

			set
            {
				m_params = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether this command comes from an offline request.
		/// </summary>
		public bool offlineOrigin
        {
            get
            {
                return m_offline;
            }
            set
            {
                m_offline = value;
            }
        }

        public bool hasBeenExecutedOffline()
        {
            // Both must hold: a command flagged offline but still carrying -1 counts as not yet
            // executed offline.
            return offlineOrigin && (m_offlineID != INVALID_OFFLINE_ID);
        }

		public int offlineID
        {
            get
            {
                return m_offlineID;
            }
            set
            {
                m_offlineID = value;
            }
        }

        #region ISerializable
        
        public SerializationData GetSerializationData()
        {
            // Only type and parameters are serialized; the offline flag and offline ID are not
            // part of this data.
            return new SerializationData(new Dictionary<string , object>() 
                {{TypeKey , type },
                {ParamsKey , parameters }
            });
        }

        #endregion

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents the current <see cref="Lum.Commands.BasicCommand"/>.
        /// </summary>
        /// <returns>A <see cref="System.String"/> that represents the current <see cref="Lum.Commands.BasicCommand"/>.</returns>
        public override string ToString()
        {
            return string.Format("[BasicCommand: type={0}, parameters={1}]", type, parameters);
        }
    }//class
}//namespace
