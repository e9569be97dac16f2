using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization;

namespace BradaRex.FileSystem.PropertyController
{
	/// <summary>
	/// BinaryPropertyController
	/// </summary>
	public sealed class BinaryPropertyController<DataType> : PropertyController<DataType> where DataType : class,ISerializable
	{
		/// <summary>
		/// Construcor
		/// </summary>
		public BinaryPropertyController() : base(new BinaryFormatter())
		{
		}
	}
}
