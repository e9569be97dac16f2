/*
 * Binds an encryptor to an optional key object. The constructor rejects a null encryptor, and each
 * read of Decryptor asks the encryptor for its decryptor again.
 */
using System;

namespace BradaRex.Encryption {
    public class EncryptionPair {
        private IEncryptor _encryptor = null;
        /// <summary>
        /// A null key is allowed and is stored as given.
        /// </summary>
        private object _key = null;

        public IEncryptor Encryptor {
            get { return _encryptor; }
        }
        public IDecryptor Decryptor {
            get { return _encryptor.GetDecryptor(); }
        }
        public object Key {
            get { return _key; }
        }
        public EncryptionPair(IEncryptor encryptor, object key) {
            if (encryptor == null) {
                throw new ArgumentNullException("Encryptoy should not be null.");
            }
            _encryptor = encryptor;
            _key = key;
        }
    }
}
