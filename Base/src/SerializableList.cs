/*
 * Gives a list its own XML form: each item is written inside a list-item element by an
 * XmlSerializer for the item type. ReadXml reads back that same layout and appends the items in
 * document order.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml;
using System.Xml.Schema;

namespace Base
{
	/// <summary>
	/// List that can be serialized
	/// </summary>
	/// <typeparam name="TItem"></typeparam>
	[Serializable]
	[XmlRoot("SerializableList")]
	public class SerializableList<TItem> : List<TItem>, IXmlSerializable
    {
        #region IXmlSerializable Members
        // To preserve forward compatability:
        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            XmlSerializer itemSerializer = new XmlSerializer(typeof(TItem));

            // A self-closing wrapper has no content or end tag, so the read stops right after
            // consuming it.
            bool wasEmpty = reader.IsEmptyElement;
            reader.Read();

            if (wasEmpty)
                return;

            while (reader.NodeType != XmlNodeType.EndElement)
            {
                reader.ReadStartElement("SerializableListItem");

                TItem item = (TItem)itemSerializer.Deserialize(reader);
                // Closes the list-item element; the item's own element was already consumed by
                // Deserialize.
                reader.ReadEndElement();

                this.Add(item);

                reader.MoveToContent();
            }
            reader.ReadEndElement();
        }/*ReadXml*/

        /// <summary>
        /// Writes only the items; the serializer that calls this method writes the wrapper element
        /// around them.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            XmlSerializer itemSerializer = new XmlSerializer(typeof(TItem));

            foreach (TItem item in this)
            {
                writer.WriteStartElement("SerializableListItem");
                itemSerializer.Serialize(writer, item);
                writer.WriteEndElement();
            }
        }/*WriteXml*/
        #endregion
    }/*SerializableList*/
}
