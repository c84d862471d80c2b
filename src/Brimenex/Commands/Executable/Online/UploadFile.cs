using Brimenex.Commands;
using Brimenex.Commands.Executable;
using Brimenex.Commands.Executable.Online;
using Brimenex.Core;
using Brimenex.Events;
using Brimenex.Servercomm;
using ValleRia.Events;
using ValleRia.StlAbstraction;
using ValleRia.StlAbstraction.Crypto;
using ValleRia.StlAbstraction.Net;
using ValleRia.Utils;
using ValleRia.Utils.Http;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Brimenex.Commands.Executable.Online
{
	public class UploadFile : BasicOnlineCommand
	{
		readonly private MultipartFormData m_multipart;

		public UploadFile(BasicCommand _cmd, IEventDispatcher _eventDispatcher, Brimenex.Core.IIdentificationInfoProvider _idProvider, IServerResponseParserFactory _parserFactory, IHttpRequestFactory _requestFactory): base(_cmd, _eventDispatcher, _idProvider, _parserFactory, _requestFactory)
		{
			m_multipart = new MultipartFormData();
		}

		public override void Execute()
		{
			//create request
			IWebRequest request = GetRequest("upload_file/");

			//populate multipart data with information
			MultipartFormData.RequestData data = GetData();

			//setup the request
			request.Method = "POST";
			request.ContentType = data.ContentType;
			// ContentLength must equal the bytes written below; the request stream is sized from
			// the multipart data, not from the individual files.
			request.ContentLength = data.Length;

			try
			{
				//send the request and print information about the upload progress to the progress display
				int totalBytesRead = 0;
				using (Stream requestStream = request.GetRequestStream())
				{
					// Each callback reports the running total against the full length, so
					// listeners see cumulative progress rather than per-chunk sizes.
					data.Stream.CopyTo(requestStream, (_bytesRead) =>
					{
						totalBytesRead += _bytesRead;
						m_eventDispatcher.DispatchEvent(new UploadProgress(totalBytesRead, data.Length));
					}, DetermineBufferSize(data.Length));
				}
			}
			catch (ValleRia.StlAbstraction.Net.WebException e)
			{
				//the copying went wrong
				this.HandleWebException(e, "Error sending the POST request for file upload");
				// On a send failure the server is never queried, so no FileListReceived event is
				// dispatched for this command.
				return;
			}
			catch (Exception e)
			{
				//the copying went wrong
				Luminus.Logger.Error("Exception during stream copying in file upload", new Dictionary<string, object>
				{
					{ "exception", e }
				});
				return;
			}
			
			//send device information to the server and wait for the response
			ServerResponseFileList response = this.GetFromServer(request) as ServerResponseFileList;
			if (response == null)
			{
				return;
			}

			//notify that we want these files to be updated
			m_eventDispatcher.DispatchEvent(new FileListReceived(response.Files));
		}

		/// <summary>
		/// Gets the POST data used to send the file along with relevant information, including checklist and some more
		/// </summary>
		/// <returns>The REST compatible POST data</returns>
		private MultipartFormData.RequestData GetData()
		{
			// The files and their checksums share the index i, so files[n] and checksum[n] always
			// refer to the same file.
			UploadFileParams p = m_basicCommand.parameters as UploadFileParams;
			int i = 0;
			foreach (KeyValuePair<string, string> pair in p.Files)
			{
				try
				{
					using (Stream fileStream = ValleRia.StlAbstraction.File.Open(pair.Value))
					{	
						//open file and put it into the request data dictionary
						this.m_multipart.Add(string.Format("files[{0}]", i), pair.Key, fileStream);
						//calculate and add hashsum to the request. This is used by the server to check whether the data has been sent completely and correctly.
						this.m_multipart.Add(string.Format("checksum[{0}]", i), GetMD5(fileStream));
						// The index only advances after both parts are added, so a file that fails
						// to open leaves no gap in the numbering.
						++i;
					}					
				}
				catch (Exception e)
				{
					//the file could not be opened, so we continue to the next one
					//the error is logged
					Luminus.Logger.Error("Error while reading a file for upload", new Dictionary<string, object>
					{
						{ "exception", e }
					});
				}
				
			}
			//get request data that can be sent using HTTP post
			return this.m_multipart.GetRequestData();
		}

		/// <summary>
		/// Copying of streams works by reading a chunk of data indicated by the buffer size and then sending it to the receiving stream.
		/// This method make sure buffer sizes are appropriate depending on the data length
		/// </summary>
		/// <param name="_dataLength">The total length of data that can be read from the source stream</param>
		/// <returns>The buffer size to be used when copying streams</returns>
		int DetermineBufferSize(long _dataLength)
		{
			// Under 100 KB the buffer is 1 KB; above 800 KB it is 8 KB; between the two it is
			// length/100, so about 100 progress events fire. For example, 400000 bytes gives
			// 4000-byte chunks.
			if (_dataLength / 1024 < 100)
			{
				return 1024;
			}
			else if (_dataLength / 8192 > 100)
			{
				return 8192;
			}
			// The cast applies to _dataLength before the division, but this branch only runs for
			// lengths up to about 800 KB, which fit in an int.
			return (int)_dataLength / 100; //calculate such that 100 chunks are read
		}

		/// <summary>
		/// Gets the MD5 hash of the data that can be read from the given stream
		/// </summary>
		/// <param name="_stream">Stream from which to read the data. The entire data will be read. The stream will be reset, meaning that its position will be set to the beginning.</param>
		/// <returns>MD5 hash of the data</returns>
		string GetMD5(Stream _stream)
		{
			ICryptoServiceProvider md5 = CryptoServiceProviderFactoryMethod.Create().Create();
			// The stream was just read into the multipart data, so it is rewound before hashing;
			// otherwise the hash would cover only the bytes left after the read position.
			_stream.Position = 0;
			byte[] hashBytes = md5.MD5ComputeHash(_stream);
			StringBuilder sb = new StringBuilder();
			foreach (byte b in hashBytes)
			{
				sb.Append(b.ToString("x2"));
			}
			return sb.ToString();
		}
	}
}
