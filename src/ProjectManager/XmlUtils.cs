/*
 * Converts objects of any type with a parameterless constructor to and from XML through
 * XmlSerializer. Path overloads open the file and defer to the stream overloads. Reading wraps the
 * stream in an XmlTextReader, and writing goes through a tab-indented UTF-8 writer. CDATA that the
 * serializer cannot place is passed to the object being read if it implements IHasCDataValue.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.IO;

namespace WebBuilder{
	static class XmlUtils{
		public static XmlWriter CreateIndentWriter(Stream str) {
			XmlTextWriter ret = new XmlTextWriter(str, System.Text.Encoding.UTF8);
			ret.Formatting = Formatting.Indented;
			ret.Indentation = 1;
			ret.IndentChar = '\t';
			return ret;
		}
		public static T GetData<T>(Stream stream) where T : new() {
			XmlTextReader reader = new XmlTextReader(stream);
			// A null resolver keeps external DTDs and entities from being fetched.
			reader.XmlResolver = null;
			return GetData<T>(reader);
		}
		public static T GetData<T>(string path) where T : new() {
			using (FileStream stream = new FileStream(path,FileMode.Open)) {
				return GetData<T>(stream);
			}
		}
		public static T GetData<T>(XmlReader reader) where T : new() {
			XmlSerializer serializer = new XmlSerializer(typeof(T));
			serializer.UnknownNode+=new XmlNodeEventHandler(serializer_UnknownNode);
			try {
				return (T)serializer.Deserialize(reader);
			} catch (InvalidOperationException) {
				return new T();
			}
		}

		static void serializer_UnknownNode(object sender, XmlNodeEventArgs e) {
			if (e.NodeType == XmlNodeType.CDATA) {
				IHasCDataValue svalue = e.ObjectBeingDeserialized as IHasCDataValue;
				if (svalue != null) {
					svalue.cdata_value = new XmlDocument().CreateCDataSection(e.Text);
				}
			}
		}

		public static void SetData<T>(string path, T data) where T : new() {
			// FileMode.Create replaces any existing file's contents.
			using (FileStream stream = new FileStream(path,FileMode.Create)) {
				XmlUtils.SetData(stream, data);
			}
		}
		public static void SetData<T>(Stream stream,T data) where T:new() {
			XmlSerializer serializer=new XmlSerializer(typeof(T));
			XmlWriter writer=CreateIndentWriter(stream);
			serializer.Serialize(writer, data);
		}
	}
}
