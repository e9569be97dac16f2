/*
 * Adapts XmlSerializer to the IFormatter interface for the single type given at construction.
 * Serialize writes straight to the stream. Deserialize reads through an XmlReader with restricted
 * settings.
 */
using System.IO;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;
using System.Runtime.Serialization.Formatters;

namespace System.Runtime.Serialization.Formatters.Xml
{
    /// <summary>
    /// IFormatter wrapper for <see cref="System.Xml.Serialization.XmlSerializer"/>
    /// </summary>
    internal class XMLFormatter : IFormatter
    {
        private XmlSerializer _xml;

        public XMLFormatter(Type type)
        {
            _xml = new XmlSerializer(type);
        }

        #region IFormatter Members

        /// <summary>
        /// Binding, context and surrogates have no effect here: the getters return null or the
        /// default, and the setters discard the value.
        /// </summary>
        public SerializationBinder Binder
        {
            get
            {
                return null;
            }
            set
            {

            }
        }

        public StreamingContext Context
        {
            get
            {
                return default(StreamingContext);
            }
            set
            {

            }
        }

        public object Deserialize(Stream serializationStream)
        {
            XmlReaderSettings settings = new XmlReaderSettings();
            // Any DTD makes the read throw, and with no resolver no external resource is fetched
            // while parsing. Disposing the reader leaves the caller's stream open, since
            // CloseInput defaults to false.
            settings.DtdProcessing = DtdProcessing.Prohibit;
            settings.XmlResolver = null;
            using (XmlReader reader = XmlReader.Create(serializationStream, settings))
                return _xml.Deserialize(reader);
        }

        public void Serialize(Stream serializationStream, object graph)
        {
            _xml.Serialize(serializationStream, graph);
        }

        public ISurrogateSelector SurrogateSelector
        {
            get
            {
                return null;
            }
            set
            {

            }
        }

        #endregion
    }
}
