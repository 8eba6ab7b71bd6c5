using System;
using System.Configuration;
using System.Security.Cryptography;
using System.Text;

namespace com.lorvatra.common.util
{
	/// <summary>
	/// Symmetric (AES) encryption of the passwords kept in the configuration, as Base64 text.
	/// </summary>
	public class EncryptionUtil
	{
		// an install sets its own 32-character key as the EncryptionKey setting of the program's .config file
		private static readonly byte[] Key = Encoding.ASCII.GetBytes(ConfigurationManager.AppSettings["EncryptionKey"] ?? "com.lorvatra.common.util.Encrypt");
		/// <summary>
		/// 16 ASCII bytes, the AES block size. Passwords already stored decrypt only with this IV
		/// and the key they were encrypted with.
		/// </summary>
		private static readonly byte[] IV = Encoding.ASCII.GetBytes("AFT.Console.IV.6");

		private EncryptionUtil()
		{
		}

		public static string encrypt(string text)
		{
			using(Aes aes = Aes.Create())
			using(ICryptoTransform encryptor = aes.CreateEncryptor(Key, IV))
			{
				// Null text throws here; only decrypt passes null through.
				byte[] data = Encoding.UTF8.GetBytes(text);
				return Convert.ToBase64String(encryptor.TransformFinalBlock(data, 0, data.Length));
			}
		}

		// null and empty text stand for no password and are returned as they are
		public static string decrypt(string encryptedText)
		{
			if(encryptedText == null || encryptedText.Length == 0)
			{
				return encryptedText;
			}
			using(Aes aes = Aes.Create())
			using(ICryptoTransform decryptor = aes.CreateDecryptor(Key, IV))
			{
				// Text that is not Base64 throws FormatException here.
				byte[] data = Convert.FromBase64String(encryptedText);
				return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(data, 0, data.Length));
			}
		}
	}
}
