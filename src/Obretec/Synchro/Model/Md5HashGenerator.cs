/*
 * Produces a text key for an object by serializing it to JSON with Json.NET, encoding the JSON as
 * UTF-8 and hashing the bytes with MD5, so objects with identical JSON get identical keys.
 */
using Newtonsoft.Json;
using System;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

namespace Obretec.Synchro.Model
{
	public class Md5HashGenerator
	{
		/// <summary>
		/// Returns null when serialization throws AmbiguousMatchException.
		/// </summary>
		public static string GenerateKey(object sourceObject)
		{
			try
			{
				return ComputeHash(ObjectToByteArray(sourceObject));
			}
			catch (AmbiguousMatchException)
			{
				return null;
			}
		}

		private static byte[] ObjectToByteArray(Object objectToSerialize)
		{
			string jsonString = JsonConvert.SerializeObject (objectToSerialize);
            return Encoding.UTF8.GetBytes (jsonString);
		}

		private static string ComputeHash(byte[] objectAsBytes)
		{
			using MD5 md5 = MD5.Create();
			try
			{
				byte[] result = md5.ComputeHash(objectAsBytes);

				// Build the final string by converting each byte
				// into hex and appending it to a StringBuilder
				StringBuilder sb = new StringBuilder();
				for (int i = 0; i < result.Length; i++)
				{
					// X2 gives two uppercase hex digits per byte, so the 16-byte MD5 digest
					// becomes a 32-character key.
					sb.Append(result[i].ToString("X2"));
				}

				// And return it
				return sb.ToString();
			}
			catch (ArgumentNullException)
			{
				return null;
			}
		}

	}
}
