/*
 * Library exception for I/O failures, distinct from System.IO.IOException; the constructors take a
 * message or a format with arguments, optionally with an inner exception.
 */
using System;

namespace ValleRia.StlAbstraction.Exceptions
{
	public class IOException : Exception
	{
		public IOException() {}
		public IOException(string _message) : base(_message) {}
		public IOException(string _format, params object[] _args) : base(string.Format(_format, _args)) {}
		public IOException(string _message, Exception _inner) : base(_message, _inner) {}
		public IOException(string _format, Exception _inner, params object[] _args) : base(string.Format(_format, _args), _inner) {}
	}
}
