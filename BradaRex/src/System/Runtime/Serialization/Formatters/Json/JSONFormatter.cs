using System;
using System.IO;
using System.Web.Script.Serialization;

namespace System.Runtime.Serialization.Formatters.Json {
    /// <summary>
    /// This formatter help user to serialize or deserialize JSON objects. For internal use.
    /// </summary>
    internal class JSONFormatter : IFormatter {
        JavaScriptSerializer _json;
        /// <summary>
        /// The fixed target type for Deserialize; Serialize uses the runtime type of the graph.
        /// </summary>
        Type _type;

        /// <summary>
        /// Create a JSON formatter.
        /// </summary>
        /// <param name="type">
        /// Converted type
        /// </param>
        public JSONFormatter(Type type) {
            _type = type;
            _json = new JavaScriptSerializer();
        }

        /// <summary>
        /// Unused.
        /// </summary>
        public SerializationBinder Binder {
            // Binder, Context and SurrogateSelector are accepted only to satisfy IFormatter;
            // JavaScriptSerializer does not use them.
            get { return null; }
            set { /* Empty */ }
        }
        /// <summary>
        /// Unused.
        /// </summary>
        public StreamingContext Context {
            get { return new StreamingContext(); }
            set { /* Empty */ }
        }
        /// <summary>
        /// Convert JSON object to a CLI object.
        /// </summary>
        /// <param name="serializationStream">
        /// Data stream.
        /// </param>
        /// <returns>
        /// Deserialized object.
        /// </returns>
        public object Deserialize(Stream serializationStream) {
            // The reader leaves the caller's stream open.
            using (StreamReader reader = new StreamReader(serializationStream, System.Text.Encoding.UTF8, true, 1024, true)) {
                return _json.Deserialize(reader.ReadToEnd(), _type);
            }
        }
        /// <summary>
        /// Convert CLI object to JSON object.
        /// </summary>
        /// <param name="serializationStream">
        /// Data stream.
        /// </param>
        /// <param name="graph">
        /// Object.
        /// </param>
        public void Serialize(Stream serializationStream, object graph) {
            // Disposing the writer flushes the JSON and leaves the caller's stream open; the text
            // is written as UTF-8 without a byte order mark.
            using (StreamWriter writer = new StreamWriter(serializationStream, new System.Text.UTF8Encoding(false), 1024, true)) {
                writer.Write(_json.Serialize(graph));
            }
        }
        /// <summary>
        /// Unused.
        /// </summary>
        public ISurrogateSelector SurrogateSelector {
            get { return null; }
            set { /* Empty */ }
        }
    }
}
