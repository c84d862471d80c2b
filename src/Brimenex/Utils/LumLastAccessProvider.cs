using ValleRia.Utils.Time;

using UnityEngine;

using Brimenex.Core;
using System;

namespace Brimenex.Utils
{
    /// <summary>
    /// Lum Last Access provider. Will check the back-end last access date.
    /// </summary>
    public class LumLastAccessProvider : ILastAccessProvider
    {
        /// <summary>
        /// Created eagerly by the static initializer; the private constructor keeps this the only
        /// instance.
        /// </summary>
        private static LumLastAccessProvider instance = new LumLastAccessProvider();

        private LumLastAccessProvider()
        {}

        /// <summary>
        /// Gets the singleton instance.
        /// </summary>
        /// <value>The instance.</value>
        public static LumLastAccessProvider Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// Gets the last access from the back-end.
        /// </summary>
        /// <value>The last access UTC.</value>
        public DateTime LastAccessUTC
        {
            get
            {
                // Read on every access, so the value follows whatever the backend last reported
                // rather than a stored copy.
                return Luminus.Instance.LastAccess;
            }
        }
    }
}
