/*
 * Downloads a URI to a file. It creates a request through WebRequestFactoryMethod and lets the
 * caller adjust it before the response is fetched. It then copies the response stream to the file
 * in 4096-byte chunks; any exception propagates after the usings dispose the streams.
 */
using System.IO;
using System;
using ValleRia.StlAbstraction;
using ValleRia.StlAbstraction.Net;

namespace ValleRia.IO {
	public static class FileDownload {
	
		public static void Download(Uri _sourceUri, string _savePath, Action<IWebRequest> _onRequestWillBegin = null) {
			var req = WebRequestFactoryMethod.Get().Create(_sourceUri.AbsoluteUri);

			if (_onRequestWillBegin != null) {
				_onRequestWillBegin(req);
			}

			using (var res = req.GetResponse()) {
				using (Stream input = res.GetResponseStream()) {
					using (Stream output = ValleRia.StlAbstraction.File.Open(_savePath, ValleRia.StlAbstraction.FileMode.OpenOrCreate)) {
						
						byte[] buffer = new byte[4096];
						int bytesRead;
						
						do {
							bytesRead = input.Read(buffer, 0, buffer.Length);
							output.Write(buffer, 0, bytesRead);
						} while (bytesRead != 0);
						// Cuts the file at the last written byte, so data beyond it from a longer
						// file already at that path does not remain.
						output.SetLength(output.Position);
					}
				}
			}
		}
	}
}
