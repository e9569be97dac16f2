/*
 * Binds the generic property controller to a JSON formatter built for DataType, so properties are
 * stored and loaded as JSON.
 */
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization;

namespace BradaRex.FileSystem.PropertyController
{
    public sealed class JSONPropertyController<DataType> : PropertyController<DataType>
        where DataType : class, ISerializable
    {
        public JSONPropertyController()
            : base(new System.Runtime.Serialization.Formatters.Json.JSONFormatter(typeof(DataType)))
        { }
    }
}
