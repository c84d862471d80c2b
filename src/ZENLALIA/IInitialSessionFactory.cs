/*
 * Provides the starting set of sessions, each one a sequence of strings.
 */
using System.Collections;
using System.Collections.Generic;

namespace ZENLALIA 
{
	public interface IInitialSessionFactory
	{
		IEnumerable<IEnumerable<string>> InitialSessions { get; }
	}
}
