/*
 * Declares how a serializable settings object is saved to and loaded from a named file, optionally
 * through an encryptor or decryptor and a key.
 */
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using BradaRex;
using BradaRex.Encryption;

namespace BradaRex.FileSystem.PropertyController {
    /// <summary>
    /// The class and ISerializable constraints limit DataType to serializable reference types.
    /// </summary>
    public interface IPropertyController<DataType> where DataType : class, ISerializable {
        /// <summary>
        /// 保存设置
        /// </summary>
        /// <param name="data">数据对象</param>
        bool SaveProperty(DataType data, string filename, bool overwrite = false, IEncryptor encryptor = null, object key = null);

        /// <summary>
        /// 装载设置
        /// </summary>
        /// <returns>设置对象</returns>
        DataType LoadProperty(string filename, IDecryptor decryptor = null, object key = null);
    }
}
