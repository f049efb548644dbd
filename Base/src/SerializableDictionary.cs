/*
 * Makes a dictionary readable and writable by XmlSerializer by writing each entry as an item
 * element that holds a key element and a value element, each filled by a serializer for its own
 * type. ReadXml expects exactly the layout that WriteXml produces, so element names in the two
 * methods must change together. The editor attribute opens the dictionary in DictionaryEditor from
 * a property grid.
 */
using System.Collections.Generic;
using System.Drawing.Design;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Xml;
using System.Xml.Schema;

namespace Base
{
	/// <summary>
	/// Dictionary that can be serialized
	/// </summary>
	/// <typeparam name="TKey">Keys</typeparam>
	/// <typeparam name="TValue">Values</typeparam>
    [XmlRoot("SerializableDictionary")]
    [Editor(typeof(DictionaryEditor), typeof(UITypeEditor))]
    public class SerializableDictionary<TKey, TValue>
        : Dictionary<TKey, TValue>, IXmlSerializable
    {
        #region IXmlSerializable Members
        // To preserve forward compatability:
        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            XmlSerializer keySerializer = new XmlSerializer(typeof(TKey));
            XmlSerializer valueSerializer = new XmlSerializer(typeof(TValue));

            // A self-closing wrapper element has no content and no end tag, so after stepping past
            // it the method returns without calling ReadEndElement.
            bool wasEmpty = reader.IsEmptyElement;
            reader.Read();

            if (wasEmpty)
                return;

            // Loops until the wrapper's end tag; each pass consumes one complete item element.
            while (reader.NodeType != XmlNodeType.EndElement)
            {
                reader.ReadStartElement("SerializableDictionaryItem");

                reader.ReadStartElement("SerializableDictionaryKey");
                TKey key = (TKey)keySerializer.Deserialize(reader);
                reader.ReadEndElement();

                reader.ReadStartElement("SerializableDictionaryValue");
                TValue value = (TValue)valueSerializer.Deserialize(reader);
                reader.ReadEndElement();

                // Add throws on a duplicate key, so XML with a repeated key fails the whole read.
                this.Add(key, value);

                reader.ReadEndElement();
                // Skips whitespace between items so the loop test sees either the next item
                // element or the end tag.
                reader.MoveToContent();
            }
            reader.ReadEndElement();
        }/*ReadXml*/

        public void WriteXml(XmlWriter writer)
        {
            XmlSerializer keySerializer = new XmlSerializer(typeof(TKey));
            XmlSerializer valueSerializer = new XmlSerializer(typeof(TValue));

            foreach (TKey key in this.Keys)
            {
                writer.WriteStartElement("SerializableDictionaryItem");

                writer.WriteStartElement("SerializableDictionaryKey");
                keySerializer.Serialize(writer, key);
                writer.WriteEndElement();

                writer.WriteStartElement("SerializableDictionaryValue");
                TValue value = this[key];
                valueSerializer.Serialize(writer, value);
                writer.WriteEndElement();

                writer.WriteEndElement();
            }
        }
        #endregion
    }/*SerializableDictionary*/
}
