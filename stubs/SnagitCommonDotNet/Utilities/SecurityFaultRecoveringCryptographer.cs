// Stand-in for SnagitCommonDotNet.Utilities' ICryptographyEngine and SecurityFaultRecoveringCryptographer: encrypts stored secrets through an engine and turns a secret that can no longer be read into an empty one.
using System;
using System.Security;
using System.Security.Cryptography;

namespace SnagitCommonDotNet.Utilities
{
	public interface ICryptographyEngine
	{
		string Encrypt(string plainText);

		string Decrypt(string encryptedText);
	}

	public class SecurityFaultRecoveringCryptographer
	{
		private readonly ICryptographyEngine _engine;

		public SecurityFaultRecoveringCryptographer(ICryptographyEngine engine) => _engine = engine;

		/// <summary>Null or empty text stays as it is; text the engine cannot encrypt becomes empty.</summary>
		public string Encrypt(string plainText) => Recover(plainText, _engine.Encrypt);

		/// <summary>
		/// Null or empty text stays as it is; text that cannot be decrypted (written by another user
		/// or machine, or damaged) becomes empty.
		/// </summary>
		public string Decrypt(string encryptedText) => Recover(encryptedText, _engine.Decrypt);

		private static string Recover(string text, Func<string, string> transform)
		{
			if (string.IsNullOrEmpty(text))
			{
				return text;
			}

			try
			{
				return transform(text);
			}
			catch (Exception e) when (e is CryptographicException || e is SecurityException || e is FormatException)
			{
				return string.Empty;
			}
		}
	}
}
