/*
 * Enumerates the primary social connection, with NoConnection as the zero default.
 */
using ZENLALIA;

namespace ZENLALIA
{
    public enum PrimarySocialConnection
    {
        NoConnection,
        Facebook,
        Google
    }
}
