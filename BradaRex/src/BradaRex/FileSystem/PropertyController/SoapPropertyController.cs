using System.Runtime.Serialization.Formatters.Soap;
using System.Runtime.Serialization;

namespace BradaRex.FileSystem.PropertyController
{
	/// <summary>
	/// SoapPropertyController
	/// </summary>
	public sealed class SoapPropertyController<DataType> : PropertyController<DataType> where DataType:class,ISerializable
	{
		/// <summary>
		/// Construcor
		/// </summary>
		public SoapPropertyController() : base(new SoapFormatter())
		{
		}
	}
}
