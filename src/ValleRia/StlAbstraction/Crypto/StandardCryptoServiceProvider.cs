/*
 * Computes MD5, SHA-1, SHA-256, SHA-384 and SHA-512 digests with the .NET crypto classes, each in
 * three forms: a plain hash of a stream, and a keyed HMAC of either a stream or a byte array.
 * Every call builds a fresh algorithm object, so calls share no state. Stream overloads hash from
 * the stream's current position to its end.
 */
using System.Security.Cryptography;
using System.IO;

namespace ValleRia.StlAbstraction.Crypto {
    public class StandardCryptoServiceProvider : ICryptoServiceProvider  {
        public StandardCryptoServiceProvider() {}

        #region MD5 Implementation
        public byte[] MD5ComputeHash( Stream _inputStream ) {
            // MD5 and HMACMD5 both yield 16-byte results.
            MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
            return md5.ComputeHash( _inputStream );
        }
        public byte[] MD5ComputeHash( Stream _inputStream, byte[] _hashKey) {
            HMACMD5 hmac = new HMACMD5();
            // Assigning a null key throws ArgumentNullException. Keys longer than the hash's
            // 64-byte block are hashed first and shorter ones are zero-padded, so any length
            // works.
            hmac.Key = _hashKey;
            return hmac.ComputeHash( _inputStream );
        }
        /// <summary>
        /// Hashes the whole array; the result matches the stream overload given the same bytes and
        /// key.
        /// </summary>
        public byte[] MD5ComputeHash( byte[] _inputBuffer, byte[] _hashKey ) {
            HMACMD5 hmac = new HMACMD5();
            hmac.Key = _hashKey;
            return hmac.ComputeHash( _inputBuffer );
        } 
        #endregion

        #region SHA-1 Implementation
        public byte[] SHA1ComputeHash( Stream _inputStream ) {
            // SHA-1 and HMACSHA1 results are 20 bytes.
            SHA1CryptoServiceProvider sha1 = new SHA1CryptoServiceProvider();
            return sha1.ComputeHash( _inputStream );
        }
        public byte[] SHA1ComputeHash( Stream _inputStream, byte[] _hashKey) {
            HMACSHA1 hmac = new HMACSHA1();
            // HMACSHA1 and HMACSHA256 share the 64-byte key block of HMACMD5.
            hmac.Key = _hashKey;
            return hmac.ComputeHash( _inputStream );
        }
        public byte[] SHA1ComputeHash( byte[] _inputBuffer, byte[] _hashKey ) {
            HMACSHA1 hmac = new HMACSHA1();
            hmac.Key = _hashKey;
            return hmac.ComputeHash( _inputBuffer );
        } 
        #endregion

        #region SHA-256 Implementation
        public byte[] SHA256ComputeHash( Stream _inputStream ) {
            // SHA-256 results are 32 bytes.
            SHA256CryptoServiceProvider sha256 = new SHA256CryptoServiceProvider();
            return sha256.ComputeHash( _inputStream );
        }
        public byte[] SHA256ComputeHash( Stream _inputStream, byte[] _hashKey) {
            HMACSHA256 hmac = new HMACSHA256();
            hmac.Key = _hashKey;
            return hmac.ComputeHash( _inputStream );
        }
        public byte[] SHA256ComputeHash( byte[] _inputBuffer, byte[] _hashKey ) {
            HMACSHA256 hmac = new HMACSHA256();
            hmac.Key = _hashKey;
            return hmac.ComputeHash( _inputBuffer );
        } 
        #endregion

        #region SHA-384
        public byte[] SHA384ComputeHash( Stream _inputStream ) {
            // SHA-384 results are 48 bytes.
            SHA384CryptoServiceProvider sha384 = new SHA384CryptoServiceProvider();
            return sha384.ComputeHash( _inputStream );
        }
        public byte[] SHA384ComputeHash( Stream _inputStream, byte[] _hashKey) {
            // For HMACSHA384 the block is 128 bytes, so keys up to that length are padded rather
            // than hashed.
            HMACSHA384 hmac = new HMACSHA384();
            hmac.Key = _hashKey;
            return hmac.ComputeHash( _inputStream );
        }
        public byte[] SHA384ComputeHash( byte[] _inputBuffer, byte[] _hashKey ) {
            HMACSHA384 hmac = new HMACSHA384();
            hmac.Key = _hashKey;
            return hmac.ComputeHash( _inputBuffer );
        } 
        #endregion

        #region SHA-512
        public byte[] SHA512ComputeHash( Stream _inputStream ) {
            // SHA-512 results are 64 bytes, and HMACSHA512 also uses a 128-byte block.
            SHA512CryptoServiceProvider sha512 = new SHA512CryptoServiceProvider();
            return sha512.ComputeHash( _inputStream );
        }
        public byte[] SHA512ComputeHash( Stream _inputStream, byte[] _hashKey) {
            HMACSHA512 hmac = new HMACSHA512();
            hmac.Key = _hashKey;
            return hmac.ComputeHash( _inputStream );
        }
        public byte[] SHA512ComputeHash( byte[] _inputBuffer, byte[] _hashKey ) {
            HMACSHA512 hmac = new HMACSHA512();
            hmac.Key = _hashKey;
            return hmac.ComputeHash( _inputBuffer );
        } 
        #endregion
    }
}
