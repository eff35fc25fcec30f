using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace PBO.Data.Util
{
	/// <summary>
	/// Team files are encrypted with AES (CBC, PKCS7) under the constant key and IV below.
	/// </summary>
	public static class DataStreamHelper
	{
		private const string KEY = "PBO.Data.TeamKey";
		private const string IV = "PBO.Data.TeamIV.";

		private static Aes CreateAes()
		{
			Aes aes = Aes.Create();
			aes.Key = Encoding.ASCII.GetBytes(KEY);
			aes.IV = Encoding.ASCII.GetBytes(IV);
			return aes;
		}

		/// <summary>
		/// Encrypts all of the stream's bytes, wherever its position is, into the file.
		/// </summary>
		public static void Encrypt(MemoryStream data, string path)
		{
			using (Aes aes = CreateAes())
			using (FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write))
			using (CryptoStream cs = new CryptoStream(fs, aes.CreateEncryptor(), CryptoStreamMode.Write))
			{
				byte[] bytes = data.ToArray();
				cs.Write(bytes, 0, bytes.Length);
			}
		}

		/// <summary>
		/// Decrypts the rest of the input into a new stream; the input stays open.
		/// </summary>
		public static MemoryStream Decrypt(Stream input)
		{
			MemoryStream ms = new MemoryStream();
			using (Aes aes = CreateAes())
			using (CryptoStream cs = new CryptoStream(input, aes.CreateDecryptor(), CryptoStreamMode.Read, true))
			{
				cs.CopyTo(ms);
			}
			return ms;
		}
	}
}
