using System;

namespace BradaRex.Encryption
{
    /// <summary>
    /// Raised when data can not be encrypted or decrypted, or the key is not usable.
    /// </summary>
    public class EncryptionException : Exception
    {
        public EncryptionException(string message)
            : base(message)
        {
        }

        public EncryptionException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
