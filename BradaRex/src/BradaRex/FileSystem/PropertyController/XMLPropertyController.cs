using System.Runtime.Serialization;

namespace BradaRex.FileSystem.PropertyController
{
    public sealed class XMLPropertyController<DataType> : PropertyController<DataType>
        where DataType : class, ISerializable
    {
        /// <summary>
        /// Hands the base controller an XMLFormatter built for DataType.
        /// </summary>
        public XMLPropertyController()
            : base(new System.Runtime.Serialization.Formatters.Xml.XMLFormatter(typeof(DataType)))
        { }
    }
}
