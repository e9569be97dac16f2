using System.Security.Cryptography;

namespace BradaRex.Encryption {
    /// <summary>
    /// Each decryptor is paired with a matching encryptor through GetEncryptor.
    /// </summary>
    public interface IDecryptor {
        /// <summary>
        /// 获取加密器
        /// </summary>
        IEncryptor GetEncryptor();

        /// <summary>
        /// 解密数据
        /// </summary>
        /// <param name="data">需解密的数据</param>
        byte[] Decrypt(byte[] data);

        /// <summary>
        /// 解密数据，给定使用的密钥
        /// </summary>
        /// <param name="data">需解密的数据</param>
        /// <param name="key">使用的密钥</param>
        byte[] Decrypt(byte[] data, object key);
    }

    /// <summary>
    /// Key type is left open as object, so each implementation decides what key it accepts.
    /// </summary>
    public interface IEncryptor {
        /// <summary>
        /// 获取解密器
        /// </summary>
        IDecryptor GetDecryptor();

        /// <summary>
        /// 加密数据
        /// </summary>
        /// <param name="data">需加密的数据</param>
        byte[] Encrypt(byte[] data);

        /// <summary>
        /// 加密数据，给定使用的密钥
        /// </summary>
        /// <param name="data">需加密的数据</param>
        /// <param name="key">使用的密钥</param>
        byte[] Encrypt(byte[] data, object key);
    }
}
