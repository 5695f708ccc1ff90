/*
 * Hashes a whole stream with MD5, rewinding to its start first, so the stream must be seekable.
 */
using System.IO;
using System.Security.Cryptography;

namespace GalveDex.Core.Crypto
{
	/// <summary>
	/// Summary description for MD5Tool.
	/// </summary>
	internal class MD5Tool
	{
		public static byte[] CalculateDigest(Stream data)
		{
			data.Seek(0, SeekOrigin.Begin);
			MD5 md5 = MD5.Create();
            return md5.ComputeHash(data);
		}
	}
}
