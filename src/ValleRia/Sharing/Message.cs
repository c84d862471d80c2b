/*
 * Holds a mutable share message: string fields under keys such as the To, Subject and Body
 * constants, plus ordered lists of link URIs and named stream attachments. Fields go through the
 * indexer, and links and attachments go through the Add overloads. Links and Attachments return
 * the backing lists typed as IEnumerable.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Object=System.Object;

namespace ValleRia.Sharing {
    /// <summary>
    /// Must be mutable to provide the neccesary flexibility
    /// </summary>
    public sealed class Message {
        public const string To = "to";
        public const string Subject = "subject";
        public const string Body = "body";

        private Dictionary<string, string> m_data;
        private List<Uri> m_links;
        private List<Attachment> m_attachments;
        
        public Message() {
            m_data = new Dictionary<string, string>();
            m_links = new List<Uri>();
            m_attachments = new List<Attachment>();
        }
        
        // Indexer for accessing message data.
        // An empty string is returned on lookup failure
        public string this[string _key] {
            // A null key throws ArgumentNullException, which this catch does not handle; only a
            // missing key turns into string.Empty.
            get {
                try {
                    return m_data[_key];
                } catch(KeyNotFoundException) {
                    return string.Empty;
                }
            }
            // Assigning to an existing key overwrites its value instead of throwing.
            set { m_data[_key] = value; }
        }


        #region Links and Attachments
        public IEnumerable<Uri> Links { get { return m_links; } }
        public IEnumerable<Attachment> Attachments { get { return m_attachments; } }

        /// <summary>
        /// The Uri constructor parses the string, so malformed text throws before anything is
        /// added.
        /// </summary>
        public void AddUri(string _uri) { AddUri(new Uri(_uri)); }
        public void AddUri(Uri _uri) { m_links.Add(_uri); }

        public void AddAttachment(string _name, Stream _data) { AddAttachment(new Attachment(_name, _data)); }
        public void AddAttachment(string _name, string _mime, Stream _data) { AddAttachment(new Attachment(_name, _mime, _data)); }
        public void AddAttachment(Attachment _attachment) { m_attachments.Add(_attachment); }

        public class Attachment {
            public readonly string Name;
            public readonly string Mime;
            public readonly Stream Stream;

            /// <summary>
            /// Mime defaults to string.Empty here.
            /// </summary>
            public Attachment(string _name, Stream _stream) : this(_name, String.Empty, _stream) {}
            public Attachment(string _name, string _mime, Stream _stream) {
                Name = _name;
                Mime = _mime;
                Stream = _stream;
            }
        }
        #endregion
    }
}
