/*
 * Supplies the ASCII encoding and the charset suffix that SendPost uses for form bodies.
 */
using System.Text;

namespace Brimenex.Commands.Executable.Online {
	public static class RequestEncodingHelper {
		public static string Charset {
			get { return ""; }
		}

		public static Encoding GetEncoding() {
			return new System.Text.ASCIIEncoding();
		}
	}
}
