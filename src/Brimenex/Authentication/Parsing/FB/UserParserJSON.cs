/*
 * Builds a LocalUser from serialized JSON, returning an empty user for null, empty or
 * whitespace-only input. The result of Load is cast to ProxyObject, so anything other than a JSON
 * object becomes null and leaves the user empty; exceptions thrown by Load itself are not caught
 * here.
 */
using TinyJSON;
using ValleRia.Logging;
using ValleRia.Social;

namespace Brimenex.Authentication.Parsing.FB
{
	public class UserParserJSON : ILocalUserParser
	{
		public LocalUser CreateUser( string _serializedData )
		{
			LocalUser user = new LocalUser();
			
			if( string.IsNullOrEmpty( _serializedData ) )
			{
				Logger.Warning( "Empty user data. Will return empty user." );
				return user;
			}
			
			try
			{
				if( _serializedData.Trim() == string.Empty )
					return user;
			}
			catch( System.Exception e )
			{
				Logger.Error( "Error while parsing serialized user data." + 
				              " Will return empty user: "  + e.ToString() );
				return user;
			}

			var json = TinyJSON.JSON.Load( _serializedData ) as ProxyObject;

			UserBasicParserJSON.ParseBasic( json, user );

			return user;
		}
	}
}
