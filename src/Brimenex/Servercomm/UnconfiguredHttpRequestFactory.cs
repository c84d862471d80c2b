/*
 * Creates web requests for one server location by appending a relative path, and applies the same
 * timeout to each request. The default is eight seconds when none is given.
 */
using System;
using ValleRia;
using ValleRia.StlAbstraction.Net;
using System.Net.Security;

namespace Brimenex.Servercomm{
    public class UnconfiguredHttpRequestFactory: IHttpRequestFactory{
        private static TimeSpan m_defaultTimeout = TimeSpan.FromSeconds(8);

        private string m_serverLocation;

        private TimeSpan m_timeout;

        public UnconfiguredHttpRequestFactory(string _serverLocation) : this(_serverLocation, m_defaultTimeout){}
        public UnconfiguredHttpRequestFactory(string _serverLocation, TimeSpan _timeout){
            m_serverLocation = _serverLocation;
            m_timeout = _timeout;
        }

        public IWebRequest NewRequest(string _path){
            // Plain string concatenation, so the location must supply any separator, since the
            // kURI_ paths have no leading slash.
            IWebRequest request = WebRequestFactoryMethod.Get().Create(m_serverLocation + _path);
            if(request != null){
                // TotalMilliseconds is truncated to int, so the default timeout becomes 8000.
                request.Timeout = (int)m_timeout.TotalMilliseconds;
                return request;
            }
            // A null from the underlying factory becomes an exception naming the full URL.
            throw new Exception("Cannot create a request to '"+m_serverLocation+_path+"'");
        }
    }

}
