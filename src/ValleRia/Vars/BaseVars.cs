using System;
using System.Collections.Generic;
using ValleRia.Logging;

namespace ValleRia.Vars
{
    /**
	 * BaseVars is container for game variables. They are key-value pairs, where key is a string.
	 */
    public class BaseVars : IMutableVars
    {

        /// <summary>
        /// One value per id; adding an existing id overwrites it.
        /// </summary>
        private IDictionary<string, object> m_vars;

        public BaseVars()
        {
            m_vars = new Dictionary<string, object>();
        }

        /**
         * Gives value as it is stored. If value does not exist, return null.
         */ 
        public object GetVar(string _id)
        {
            return GetVar(_id, null);
        }

        /**
         * Gets value, if it does not exist, gives fallback value. 
         * Fallback vlaue is NOT STORED.
         * 
         * Intended for one-time case where you may for example give 
         * parameter as custom value and fallback value is given from normal non-modified vars.
         * @param _fallback used if there is no var with give ID
         */ 
        public object GetVar(string _id, object _fallback)
        {
            object val;
            if(!m_vars.TryGetValue(_id, out val))
            {
                // The fallback is returned only; it is never stored.
                val = _fallback;
            }

            return val;
        }

        /**
         * Return variable and cast it as given type.
         * @throws ArgumentException if cannot cast to given type.
         */ 
        public T GetVar<T>(string _id)
        {
            try
            {
                // A missing id gives null, which casts to a reference type as null but fails for a
                // value type, and that failure is turned into ArgumentException.
                return (T)GetVar(_id);
            }catch(Exception )
            {
                throw new ArgumentException("Cannot cast var with id: " + _id + " (" + GetVar(_id) + ") to type: " + typeof(T));
            }
        }

        /**
         * Return variable and cast it as given type.
         */
        public T GetVar<T>(string _id, object _fallback)
        {
            // No wrapping here: a failed cast throws InvalidCastException directly.
            return (T)GetVar(_id, _fallback);
        }

        /**
         * Check if variable with given id exists.
         */ 
        public bool VarExists(string _id)
        {
            return m_vars.ContainsKey(_id);
        }

        /**
         * Check if variable with given id exists.
         */
        public bool VarExists<T>(string _id)
        {
            // The type argument is ignored; only the id is checked.
            return m_vars.ContainsKey(_id);
        }

        /**
         * Adds new variable or updates variable with given id.
         */
        public void AddVar(string _id, object _var)
        {
            m_vars[_id] = _var;
        }

        /**
         * Removes variable from storage.
         * @return true if variable was found and removed, false if not.
         */
        public bool RemoveVar(string _id)
        {
            return m_vars.Remove(_id);
        }
    }
}
