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
		public BinaryPropertyController() : base(new BinaryFormatter { Binder = new DataTypeBinder() })
		{
		}

		/// <summary>
		/// Lets the formatter make no object but a DataType from a file; a file naming any other
		/// type is refused.
		/// </summary>
		private sealed class DataTypeBinder : SerializationBinder
		{
			public override System.Type BindToType(string assemblyName, string typeName)
			{
				if (typeName == typeof(DataType).FullName && new System.Reflection.AssemblyName(assemblyName).Name == typeof(DataType).Assembly.GetName().Name)
				{
					return typeof(DataType);
				}
				throw new SerializationException("A property file of " + typeof(DataType).FullName + " holds a " + typeName + ".");
			}
		}
	}
}
