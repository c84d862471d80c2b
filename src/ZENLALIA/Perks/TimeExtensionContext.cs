using System;
using System.Collections.Generic;
using ValleRia.Serialization;

namespace ZENLALIA.Perks
{

	/// <summary>
	/// This context is in control of serializing <see cref="AbstractTimeExtensionEffect">time extension effects</see>.
	/// </summary>
	abstract public class AbstractTimeExtensionContext<T> : AbstractEffectContext where T: AbstractTimeExtensionEffect
    {

		/// <summary>
		/// Called from the base constructor, so overrides must not rely on fields of the derived
		/// class, which are not yet initialised.
		/// </summary>
		abstract protected AbstractTimeExtensionEffect CreateEffect(TimeSpan _bonus);

		/// <summary>
		/// Gets the name.
		/// </summary>
		/// <value>The name.</value>
		abstract protected string Name { get; }

		/// <summary>
		/// The effect is created during construction through the virtual CreateEffect.
		/// </summary>
		public AbstractTimeExtensionContext(TimeSpan _bonus, string _trait) : base(_trait)
        {
            SetEffect(CreateEffect(_bonus));
		}

        /// <summary>
        /// Returns the serialization data associated with this instance.
        /// </summary>
        /// <returns>The serialization data</returns>
        public override SerializationData GetSerializationData()
        {
            T effect = GetEffect<T>();

            return CreateSerializationData(new Dictionary<string, object>
            {
                { "time_bonus", (int)effect.TimeBonus.TotalSeconds }
            });
        }

        public override string ToString()
        {
            return String.Format("[{0}: TimeBonus={1}]", Name, GetEffect<T>().TimeBonus);
        }
    }

    /// <summary>
    /// A context providing <see cref="TimeExtensionEndEffect">time extension (end-game) functionality</see>.
    /// </summary>
    public class TimeExtensionEndContext : AbstractTimeExtensionContext<TimeExtensionEndEffect>
    {
        /// <summary>
        /// Passes the "time-extension-end" trait to the base constructor.
        /// </summary>
        public TimeExtensionEndContext(TimeSpan _bonus) : base(_bonus, "time-extension-end") {}

        /// <summary>
        /// Must return a TimeExtensionEndEffect, because the base class reads the effect back as T.
        /// </summary>
        protected override AbstractTimeExtensionEffect CreateEffect(TimeSpan _bonus)
        {
            return new TimeExtensionEndEffect(_bonus);
        }

        protected override string Name {
            get { return "TimeExtensionEndContext"; }
        }
    }

    /// <summary>
    /// A context providing <see cref="TimeExtensionStartEffect">time extension (start-game) functionality</see>.
    /// </summary>
    public class TimeExtensionStartContext : AbstractTimeExtensionContext<TimeExtensionStartEffect>
    {
        public TimeExtensionStartContext(TimeSpan _bonus) : base(_bonus, "time-extension-start") {}

        /// <summary>
        /// Must return a TimeExtensionStartEffect, because the base class reads the effect back as
        /// T.
        /// </summary>
        protected override AbstractTimeExtensionEffect CreateEffect(TimeSpan _bonus)
        {
            return new TimeExtensionStartEffect(_bonus);
        }

        protected override string Name
        {
            get { return "TimeExtensionStartContext"; }
        }
    }
}
