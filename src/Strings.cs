using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

/// <summary>
/// The localised texts, keyed by StringConsts. They come from the same XML document as
/// ConfigParams, where each text is an element such as
/// &lt;string id="OBIWAN_FN" value="Obiwan"/&gt;; id is the StringConsts member name. Other
/// elements, such as configvar, are skipped.
/// </summary>
public class Strings
{
	static Dictionary<StringConsts, string> _table = new Dictionary<StringConsts, string>();
	
	/// <summary>
	/// Replaces the table with the texts in xmlData. A document that is not well-formed XML, a
	/// string element without id or value, or an id that is not a StringConsts name throws, and
	/// the table stays as it was.
	/// </summary>
	public static void LoadFromStream(byte[] xmlData)
	{
		Dictionary<StringConsts, string> table = new Dictionary<StringConsts, string>();
		MemoryStream ms = new MemoryStream(xmlData);
		XmlTextReader xtr = new XmlTextReader(ms);
		// As in ConfigParams, no external entity or DTD is fetched.
		xtr.XmlResolver = null;
		
		try {
			while (xtr.Read()) {
				if (xtr.NodeType == XmlNodeType.Element && xtr.Name == "string") {
					string id = xtr.GetAttribute("id");
					string val = xtr.GetAttribute("value");
					if (id == null || val == null)
						throw new XmlException("A string element needs both id and value.");
					table[(StringConsts)Enum.Parse(typeof(StringConsts), id)] = val;
				}
			}
		} finally {
			xtr.Close();
		}
		_table = table;
	}
	
	public static void LoadFromFile(string path)
	{
		LoadFromStream(File.ReadAllBytes(path));
	}
	
	/// <summary>
	/// The text for id, or "" when the table has none.
	/// </summary>
	public static string Get(StringConsts id)
	{
		string text;
		if (_table.TryGetValue(id, out text))
			return text;
		return "";
	}
}
