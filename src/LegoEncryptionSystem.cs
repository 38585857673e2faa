using System;
using System.Text;

//------------------------------------------------------------------------------

/// <summary>
/// The encoding shared with the score server: Base64 of the UTF-8 bytes of the text. It is not a
/// secret; it only keeps the request XML in one plain token on the wire.
/// </summary>
public static class LegoEncryptionSystem {

	//--------------------------------------------------------------------------

	public static string Encrypt(string text) {
		return Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
	}

	//--------------------------------------------------------------------------

	/// <summary>
	/// Returns null when the text is not Base64, so callers can tell an unreadable reply from an
	/// empty one.
	/// </summary>
	public static string Decrypt(string text) {
		if (text == null) {
			return null;
		}

		try {
			return Encoding.UTF8.GetString(Convert.FromBase64String(text));
		} catch (FormatException) {
			return null;
		}
	}

	//--------------------------------------------------------------------------

}
