/*
 * Logging context keys, prefixed lum:, for basic commands and server responses.
 */
namespace Brimenex.Logging
{
	public static class ContextConsts {
		public const string BASIC_COMMAND = "lum:basic-command";
		public const string SERVER_RESPONSE = "lum:server-response";
	}
}
