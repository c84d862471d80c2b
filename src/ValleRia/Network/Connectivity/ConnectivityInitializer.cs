using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

namespace ValleRia.Network.Connectivity
{
    /// <summary>
    /// <para>Initializer of needed ValleRia objects.</para>
    /// </summary>		
    public static class ConnectivityInitializer
    {
        /// <summary>
        /// <para>Initializes connectivity module.</para>
        /// </summary>		
        public static void Init()
        {
            //Check connectivity status;
            CreateStatusObserver();

            //Fix SSL Certificate Validation;
            FixSSLCertificateIssue();
        }

        /// <summary>
        /// <para>A network status observation thread is started which shows the current connectivity state in the console.</para>
        /// </summary>		
        public static void CreateStatusObserver()
        {
            // Reading Instance is what creates the observer; the local is otherwise not used.
            DetectorStatusObserver observer = DetectorStatusObserver.Instance;
        }

        /// <summary>
        /// <para>A workaround in order to make Webrequests using SSL work without problems on Windows 8+ computers.</para>
        /// </summary>		
        public static void FixSSLCertificateIssue()
        {
            // This is process-wide and replaces any callback set before, affecting every
            // ServicePointManager request.
            ServicePointManager.ServerCertificateValidationCallback = ValidateCertificateCallback;
        }

        /// <summary>
        /// <para>An extra validation by getting Web certificates to avoid possible SSL data attacks.</para>
        /// </summary>
        private static bool ValidateCertificateCallback(object _sender, X509Certificate _certificate, X509Chain _chain, SslPolicyErrors _sslPolicyErrors)
        {
            bool certOk = true;

            // A name mismatch or a missing certificate is always rejected.
            if ((_sslPolicyErrors & (SslPolicyErrors.RemoteCertificateNameMismatch | SslPolicyErrors.RemoteCertificateNotAvailable)) != 0)
            {
                return false;
            }

            // Other errors lead to a rebuild of the chain with online revocation checks of every
            // element.
            if (_sslPolicyErrors != 0)
            {
                for (int i = 0; i < _chain.ChainStatus.Length; i++)
                {
                    // Only entries that are not an unknown revocation status trigger the strict
                    // rebuild; if every entry is unknown revocation, the certificate is accepted.
                    if (_chain.ChainStatus[i].Status != X509ChainStatusFlags.RevocationStatusUnknown)
                    {
                        _chain.ChainPolicy.RevocationFlag = X509RevocationFlag.EntireChain;
                        _chain.ChainPolicy.RevocationMode = X509RevocationMode.Online;
                        // Allows up to one minute for fetching revocation data.
                        _chain.ChainPolicy.UrlRetrievalTimeout = new System.TimeSpan(0, 1, 0);
                        _chain.ChainPolicy.VerificationFlags = X509VerificationFlags.NoFlag;

                        // The cast throws if the certificate is not an X509Certificate2.
                        bool chainOk = _chain.Build((X509Certificate2)_certificate);
                        if (!chainOk)
                        {
                            certOk = false;
                        }
                    }
                }
            }

            // Stays true when no rebuild failed.
            return certOk;
        }
    }
}
