/*
 * Declares hashing for MD5, SHA-1, SHA-256, SHA-384 and SHA-512, each over a keyed byte array, a
 * stream, or a keyed stream; there is no unkeyed byte-array overload.
 */
using System.IO;

namespace ValleRia.StlAbstraction.Crypto
{
	public interface ICryptoServiceProvider
	{
		byte[] MD5ComputeHash(byte[] _inputBuffer, byte[] _hashKey);
		/// <summary>
		/// Unkeyed digests have the lengths fixed by each standard: 16 bytes for MD5, 20 for SHA-1,
		/// 32, 48 and 64 for the SHA-2 sizes.
		/// </summary>
		byte[] MD5ComputeHash(Stream _inputStream);
		byte[] MD5ComputeHash(Stream _inputStream, byte[] _hashKey);
		byte[] SHA1ComputeHash(byte[] _inputBuffer, byte[] _hashKey);
		byte[] SHA1ComputeHash(Stream _inputStream);
		byte[] SHA1ComputeHash(Stream _inputStream, byte[] _hashKey);
		byte[] SHA256ComputeHash(byte[] _inputBuffer, byte[] _hashKey);
		byte[] SHA256ComputeHash(Stream _inputStream);
		byte[] SHA256ComputeHash(Stream _inputStream, byte[] _hashKey);
		byte[] SHA384ComputeHash(byte[] _inputBuffer, byte[] _hashKey);
		byte[] SHA384ComputeHash(Stream _inputStream);
		byte[] SHA384ComputeHash(Stream _inputStream, byte[] _hashKey);
		byte[] SHA512ComputeHash(byte[] _inputBuffer, byte[] _hashKey);
		byte[] SHA512ComputeHash(Stream _inputStream);
		byte[] SHA512ComputeHash(Stream _inputStream, byte[] _hashKey);
	}
}
