using System;
using System.IO;
using BradaRex.Encryption;
using System.Runtime.Serialization;

namespace BradaRex.FileSystem.PropertyController
{
	/// <summary>
	/// Property controller.
	/// </summary>
	public abstract class PropertyController<DataType> : IPropertyController<DataType> where DataType : class,ISerializable
	{
		/// <summary>
		/// Formatter.
		/// </summary>
		private IFormatter _formatter;
		
		/// <summary>
		/// Construcor.
		/// </summary>
		/// <param name="formatter">Formatter.</param>
		public PropertyController(IFormatter formatter)
		{
			this._formatter = formatter;
		}

		/// <summary>
		/// Save property.
		/// </summary>
		/// <param name="data">Data to save.</param>
		/// <param name="filename">Where to save.</param>
		/// <param name="overwrite">Overwrite.</param>
		/// <returns>Successful or not.</returns>
		public bool SaveProperty(DataType data, String filename, bool overwrite = false, IEncryptor encryptor = null, Object key = null)
		{
			if (!overwrite && File.Exists(filename))
			{
				return false;
			}
			// With an encryptor, the plain data stays in memory; only the cipher reaches the file.
			Stream fs = encryptor != null ? (Stream)new MemoryStream() : new FileStream(filename, FileMode.Create, FileAccess.ReadWrite, FileShare.None);
			_formatter.Serialize(fs, data);
			if (encryptor != null) {
				fs.Seek(0, SeekOrigin.Begin);
				byte[] content = new BinaryReader(fs).ReadBytes((int)fs.Length);
				byte[] cipher = key == null ? encryptor.Encrypt(content) : encryptor.Encrypt(content, key);
				fs.Close();
				fs = new FileStream(filename, FileMode.Create, FileAccess.Write, FileShare.None);
				fs.Write(cipher, 0, cipher.Length);
			}
			fs.Close();
			fs.Dispose();
			return true;
		}
		
		/// <summary>
		/// Load property
		/// </summary>
		/// <param name="filename">Filename</param>
		/// <returns>Data deserialized.</returns>
		public DataType LoadProperty(String filename, IDecryptor decryptor = null, Object key = null)
		{
			if (!File.Exists(filename))
			{
				return default(DataType);
			}
			FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.None);
			String tempFileName = null;
			FileStream tfs = null;
			// The files are closed and the temporary one deleted also when decryption or
			// deserialization fails.
			try {
				if (decryptor != null) {
					tempFileName = getTempFile();
					tfs = new FileStream(tempFileName, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None);
					byte[] cipher = new BinaryReader(fs).ReadBytes((int)fs.Length);
					byte[] plain = key == null ? decryptor.Decrypt(cipher) : decryptor.Decrypt(cipher, key);
					tfs.Write(plain, 0, plain.Length);
					tfs.Seek(0, SeekOrigin.Begin);
				} 
				return _formatter.Deserialize(tfs == null ? fs : tfs) as DataType;
			} finally {
				if (tfs != null) {
					tfs.Close();
					tfs.Dispose();
					File.Delete(tempFileName);
				}
				fs.Close();
				fs.Dispose();
			}
		}
		
		protected virtual String getTempFile()
		{
			return Path.GetTempFileName();
		}
	}
}
