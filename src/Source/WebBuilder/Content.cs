/*
 * Declares a contract for objects carrying a CDATA section value, and an enumeration of content
 * kinds.
 */
using System.Windows.Forms;
using WebBuilder.XmlDataClasses;

namespace WebBuilder {
	interface IHasCDataValue {
		System.Xml.XmlCDataSection cdata_value { get; set; }
	}
	enum ContentType {
		txt1,
		txt2,
		txt2a,
		gallery,
		gallery2,
		news,
		cform,
		cform2,
	}
}
