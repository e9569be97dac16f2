/*
 * Encrypts and decrypts byte arrays with AES, and one object serves as both its own encryptor and
 * decryptor. Each call first installs a key on a single shared provider whose IV is fixed at
 * construction. The key is either one the caller gives or a default built from a constant. The
 * call then runs a fresh one-shot transform over the whole input. Bad keys and transform failures
 * both surface as EncryptionException.
 */
using System;
using System.Text;
using System.Security.Cryptography;

namespace BradaRex.Encryption
{
    public class AESEncryptor : IEncryptor, IDecryptor
    {
        private const string DEFAULT_KEY_STRING = "PLACEHOLDER_DEFAULT_AES_KEY_32B_";
        private const string DEFAULT_IV_STRING = "PLACEHOLDER_IV16";
        private readonly byte[] defaultKey;

        private AesCryptoServiceProvider aes;

        public AESEncryptor()
        {
            aes = new AesCryptoServiceProvider();
            aes.IV = Encoding.ASCII.GetBytes(DEFAULT_IV_STRING);
            // These ASCII bytes must come to 16, 24 or 32 for the parameterless Encrypt and
            // Decrypt to pass convertKey.
            defaultKey = Encoding.ASCII.GetBytes(DEFAULT_KEY_STRING);
        }

        #region IEncryptor Members

        /// <summary>
        /// One instance handles both directions, so the matching decryptor is the object itself.
        /// </summary>
        public IDecryptor GetDecryptor()
        {
            return this;
        }

        public byte[] Encrypt(byte[] data)
        {
            return Encrypt(data, defaultKey);
        }

        public byte[] Encrypt(byte[] data, object key)
        {
            // The key is set outside the try, so convertKey's own EncryptionException keeps its
            // message instead of being wrapped again. The provider keeps this key until the next
            // call replaces it.
            aes.Key = convertKey(key);
            try
            {
                return aes.CreateEncryptor().TransformFinalBlock(data, 0, data.Length);
            }
            catch (Exception ex)
            {
                // Only the message of the underlying failure is carried over, for example a
                // padding error when decrypting with the wrong key.
                throw new EncryptionException(ex.Message);
            }
        }

        #endregion

        #region IDecryptor Members

        public IEncryptor GetEncryptor()
        {
            return this;
        }

        public byte[] Decrypt(byte[] data)
        {
            return Decrypt(data, defaultKey);
        }

        public byte[] Decrypt(byte[] data, object key)
        {
            aes.Key = convertKey(key);
            try
            {
                return aes.CreateDecryptor().TransformFinalBlock(data, 0, data.Length);
            }
            catch (Exception ex)
            {
                throw new EncryptionException(ex.Message);
            }
        }

        #endregion

        protected byte[] convertKey(object key)
        {
            byte[] buffer;
            try
            {
                buffer = (byte[])key;
            }
            catch (Exception ex)
            {
                throw new EncryptionException("Key should be byte array.", ex);
            }

            // Only the AES sizes of 128, 192 or 256 bits pass, so the provider's Key setter never
            // sees another length.
            if (buffer.Length != 16 && buffer.Length != 24 && buffer.Length != 32)
                throw new EncryptionException("Key length must be 16, 24 or 32.");
            return buffer;
        }
    }
}
