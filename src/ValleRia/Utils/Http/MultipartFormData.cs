/*
 * Builds a multipart/form-data request body in memory. Each Add writes a part made of two dashes
 * and the current boundary, a Content-Disposition header, a blank line, the content and a CRLF.
 * GetRequestData writes the closing boundary, rewinds the stream and hands it out with the
 * matching content type. It then starts a fresh stream and takes a new boundary, so the builder
 * can be reused. Boundaries come from a pluggable creator; the default one prefixes a new GUID
 * with dashes.
 */
namespace ValleRia.Utils.Http
{
	public class MultipartFormData
    {
		private static readonly byte[] CRLF = new byte[] {13, 10};
		private static readonly byte[] DASHES = new byte[] {45, 45};

		private const string KeyValueHeader = "Content-Disposition: form-data; name=\"{0}\"";
		private const string FileHeader = "Content-Disposition: form-data; name=\"{0}\"; filename=\"{1}\"\r\nContent-Type: {2}";

		private BoundaryCreator m_boundaryCreator;
		private System.IO.MemoryStream m_stream;
		private byte[] m_boundary;

		public MultipartFormData()
			: this(DefaultBoundaryCreator.Instance)
        {
		}

		public MultipartFormData(BoundaryCreator _boundaryCreator)
        {
			m_boundaryCreator = _boundaryCreator;
			m_stream = new System.IO.MemoryStream();
			m_boundary = m_boundaryCreator.Boundary;
		}

		public MultipartFormData.RequestData GetRequestData()
        {
			FinalizeRequest();
			m_stream.Position = 0L;
			// The returned stream is the one written so far; the builder replaces its own
			// reference right after, so the caller owns it.
			MultipartFormData.RequestData requestData = new 
				MultipartFormData.RequestData(m_stream, ContentType);
			m_stream = new System.IO.MemoryStream();
			// Each request built gets its own boundary from the creator.
			m_boundary = m_boundaryCreator.Boundary;
			return requestData;
		}

		public void Add(string _filename, System.IO.Stream _stream)
        {
			Add("file", _filename, _stream);
		}

		public void Add(string _key, string _filename, System.IO.Stream _stream)
		{
			Add(_key, _filename, _stream, "application/octet-stream");
		}
	
		public void Add(string _key, string _filename, System.IO.Stream _stream, string _contentType)
        {
			Write(DASHES);
			Write(m_boundary);
			Write(CRLF);
			Write(GetFileHeader(_key, _filename, _contentType));
			Write(CRLF);
			Write(CRLF);
			// Copies from the source stream's current position to its end; the caller's stream is
			// not rewound.
			_stream.CopyTo(m_stream);
			Write(CRLF);
		}

		public void Add(string _key, string _value)
        {
			Write(DASHES);
			Write(m_boundary);
			Write(CRLF);
			Write(GetKeyValueHeader(_key));
			Write(CRLF);
			Write(CRLF);
			// Values are always encoded as UTF-8.
			Write(System.Text.Encoding.UTF8.GetBytes(_value));
			Write(CRLF);
		}

		private void FinalizeRequest()
        {
			// The closing delimiter is the boundary with dashes on both sides.
			Write(DASHES);
			Write(m_boundary);
			Write(DASHES);
			Write(CRLF);
		}

		private byte[] GetKeyValueHeader(string _key)
		{
			return System.Text.Encoding.UTF8.GetBytes(string.Format(KeyValueHeader, _key));
		}

		private byte[] GetFileHeader(string _key, string _filename, string _contentType)
		{
			return System.Text.Encoding.UTF8.GetBytes(string.Format(
				FileHeader, _key, _filename, _contentType));
		}

		private string ContentType
        {
			get
            {
				// The header gives the boundary without the two leading dashes that precede it in
				// the body.
				return "multipart/form-data; boundary=" + 
					System.Text.Encoding.UTF8.GetString(m_boundary, 0, m_boundary.Length);
			}
		}

		private void Write(byte[] _buffer)
        {
			m_stream.Write(_buffer, 0, _buffer.Length);
		}

        public class DefaultBoundaryCreator : BoundaryCreator
        {
			private static BoundaryCreator instance;

			public static BoundaryCreator Instance
			{
				get
				{
					if (instance == null)
					{
						instance = new DefaultBoundaryCreator();
					}
					return instance;
				}
			}

			public byte[] Boundary
			{
				get
				{
					// Makes a new GUID on every read, so two reads of Boundary give different
					// values.
					return System.Text.Encoding.UTF8.GetBytes("----------------------------" + System.Guid.NewGuid().ToString());
				}
			}
		}

		public class RequestData
		{
			public readonly System.IO.Stream Stream;
			public readonly string ContentType;

			public RequestData(System.IO.Stream _stream, string _contentType)
            {
				Stream = _stream;
				ContentType = _contentType;
			}

			public long Length
			{
				get
				{
					return Stream.Length;
				}
			}
		}

		public interface BoundaryCreator
		{
			byte[] Boundary { get; }
		}
    }
}
