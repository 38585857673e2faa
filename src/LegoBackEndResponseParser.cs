using System;
using System.IO;
using System.Xml;

//------------------------------------------------------------------------------

/// <summary>
/// Reads the server's replies. Every reply is an XML document whose first element holds the
/// encrypted reply text, e.g. &lt;string&gt;PHJvb3Q...&lt;/string&gt;.
/// </summary>
public static class LegoBackEndResponseParser {

	//--------------------------------------------------------------------------

	/// <summary>
	/// Returns the text of the first element, or an empty string when the reply is not XML.
	/// </summary>
	public static string ParseFirstResponse(string response) {
		TextReader tr = new StringReader(response);
		XmlTextReader reader = new XmlTextReader(tr);
		reader.XmlResolver = null;
		string text = string.Empty;

		try {
			while (reader.Read()) {
				if (reader.NodeType == XmlNodeType.Element) {
					text = reader.ReadString();
					break;
				}
			}
		} catch (XmlException) {
			text = string.Empty;
		}

		reader.Close();
		tr.Close();

		return text;
	}

	//--------------------------------------------------------------------------

	/// <summary>
	/// Reads the username and token elements of a decrypted gettoken reply; a missing element, or
	/// text that is not XML, gives an empty string.
	/// </summary>
	public static void ParseGetTokenResponse(string text, out string token, out string username) {
		token = string.Empty;
		username = string.Empty;

		TextReader tr = new StringReader(text);
		XmlTextReader reader = new XmlTextReader(tr);
		reader.XmlResolver = null;

		try {
			while (reader.Read()) {
				if (reader.NodeType == XmlNodeType.Element) {
					if (reader.Name == "token") {
						token = reader.ReadString();
					} else if (reader.Name == "username") {
						username = reader.ReadString();
					}
				}
			}
		} catch (XmlException) {
			token = string.Empty;
			username = string.Empty;
		}

		reader.Close();
		tr.Close();
	}

	//--------------------------------------------------------------------------

}
