using System;
using System.Collections.Generic;
using System.Linq;

namespace BradaRex.Encryption {
    /// <summary>
    /// This class contains a list with encryptor, and helps user
    /// </summary>
    public class MixedEncryptor : IEncryptor, IDecryptor {
        /// <summary>
        /// The list is held by reference, not copied, so outside changes to it alter the chain.
        /// </summary>
        protected List<EncryptionPair> _list;
        public MixedEncryptor(List<EncryptionPair> list) {
            _list = list;
        }
        #region IEncryptor
        public IDecryptor GetDecryptor() {
            return this;
        }
        /// <summary>
        /// Encrypt data  with internal encryptor and keys.
        /// </summary>
        public byte[] Encrypt(byte[] data) {
            byte[] result = data;
            foreach (EncryptionPair item in _list) {
                if (item.Key == null) {
                    result = item.Encryptor.Encrypt(result);
                }
                else {
                    result = item.Encryptor.Encrypt(result, item.Key);
                }
            }
            return result;
        }
        /// <summary>
        /// Encrypt data with internal encryptor and keys.
        /// </summary>
        public byte[] Encrypt(byte[] data, object key) {
            // The key argument is ignored; each pair supplies its own key.
            return Encrypt(data);
        }
        #endregion IEncryptor

        #region IDecryptor
        public IEncryptor GetEncryptor() {
            return this;
        }
        /// <summary>
        /// Decrypt data with internal encryptor and keys.
        /// </summary>
        public byte[] Decrypt(byte[] data) {
            byte[] result = data;
            // The shared list is reversed in place and restored in the finally block, so an
            // exception still leaves it in encryption order. Concurrent calls on the same instance
            // would see the list reversed.
            _list.Reverse();
            try {
                foreach (EncryptionPair item in _list) {
                    if (item.Key == null) {
                        result = item.Decryptor.Decrypt(result);
                    }
                    else {
                        result = item.Decryptor.Decrypt(result, item.Key);
                    }
                }
            }
            finally {
                _list.Reverse();
            }
            return result;
        }
        /// <summary>
        /// Decrypt data with internal encryptor and keys.
        /// </summary>
        public byte[] Decrypt(byte[] data, object key) {
            return Decrypt(data);
        }
        #endregion IDecryptor
    }
}
