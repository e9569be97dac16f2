using System;

namespace BradaRex.Encryption
{
	/// <summary>
	/// DES Encryptor.
	/// </summary>
	public class DESEncryptor : IEncryptor, IDecryptor
	{
		/// <summary>
		/// Key string for convert to byte array.
		/// </summary>
		private const string DEFAULT_KEY_STRING = "FeistelF";
		
		/// <summary>
		/// IV string for convert to byte array.
		/// </summary>
		private const string DEFAULT_IV_STRING = "SECRETUM";
		
		/// <summary>
		/// Default key.
		/// </summary>
		private readonly byte[] defaultKey;
		
		/// <summary>
		/// DES provider.
		/// </summary>
		private System.Security.Cryptography.DESCryptoServiceProvider des;
		
		/// <summary>
		/// Construct DES Encryptor.
		/// </summary>
		public DESEncryptor()
		{
			des = new System.Security.Cryptography.DESCryptoServiceProvider();
			// DES needs an 8-byte IV, and the 8-character ASCII constant gives exactly 8 bytes.
			// The IV is set once and is shared by every call on this instance.
			des.IV = System.Text.Encoding.ASCII.GetBytes(DEFAULT_IV_STRING);
			// The same rule applies to the key: 8 ASCII characters give 8 bytes, so convertKey
			// accepts it.
			defaultKey = System.Text.Encoding.ASCII.GetBytes(DEFAULT_KEY_STRING);
		}
		
		/// <summary>
		/// Get a decryptor interface.
		/// </summary>
		/// <returns></returns>
		public IDecryptor GetDecryptor()
		{
			return this;
		}
		
		/// <summary>
		/// Encrypt data.
		/// </summary>
		/// <param name="data">Data to encrypt.</param>
		/// <returns>Encrypted data.</returns>
		public byte[] Encrypt(byte[] data)
		{
			return Encrypt(data, defaultKey);
		}

		/// <summary>
		/// Encrypt data.
		/// </summary>
		/// <param name="data">Data to encrypt.</param>
		/// <param name="key">Key.</param>
		/// <returns>Encrypted data.</returns>
		public byte[] Encrypt(byte[] data, object key)
		{
			// Each call writes its key onto the shared provider before transforming. The key check
			// runs outside the try, so its EncryptionException reaches the caller without being
			// wrapped again.
			des.Key = convertKey(key);
			try {
				return des.CreateEncryptor().TransformFinalBlock(data, 0, data.Length);
			} catch (Exception e) {
				// Any provider failure becomes an EncryptionException, which keeps only the
				// message and not the inner exception.
				throw new EncryptionException(e.Message);
			}
		}
		
		/// <summary>
		/// Get a encryptor interface.
		/// </summary>
		/// <returns></returns>
		public IEncryptor GetEncryptor()
		{
			return this;
		}

		/// <summary>
		/// Decrypt data.
		/// </summary>
		/// <param name="data">Encrypted data.</param>
		/// <returns>Decrypted data.</returns>
		public byte[] Decrypt(byte[] data)
		{
			return Decrypt(data, defaultKey);
		}

		/// <summary>
		/// Decrypt data.
		/// </summary>
		/// <param name="data">Encrypted data.</param>
		/// <param name="key">Key.</param>
		/// <returns>Decrypted data.</returns>
		public byte[] Decrypt(byte[] data, object key)
		{
			des.Key = convertKey(key);
			try {
				return des.CreateDecryptor().TransformFinalBlock(data, 0, data.Length);
			} catch (Exception e) {
				// A wrong key or truncated data usually fails here with a padding or length error.
				throw new EncryptionException(e.Message);
			}
		}

		/// <summary>
		/// Convert key.
		/// </summary>
		/// <param name="key"></param>
		/// <returns></returns>
		/// <exception cref="EncryptionException">If key is not a byte array of length 8.</exception>
		protected byte[] convertKey(object key)
		{
			byte[] keyBytes;
			try
			{
				// A null key passes this cast and then throws NullReferenceException at the length
				// check below.
				keyBytes = (byte[])key;
			}
			catch (Exception e)
			{
				throw new EncryptionException("Key should be byte array.", e);
			}
			if (keyBytes.Length != 8)
			{
				throw new EncryptionException("Key length must be 8.");
			}
			return keyBytes;
		}
	}
}
