/// <summary>
/// Path string helpers that split on the last separator or the last dot; they look for a backslash
/// only when no forward slash is present.
/// </summary>
public class FileUtil
{
	public static string GetFilePath(string strFilename)
	{
		int iPos = strFilename.LastIndexOf("/");
        
		if (iPos == -1)
			iPos = strFilename.LastIndexOf("\\");
	
		if (iPos == -1)
			return "";
	
		return strFilename.Substring(0, iPos);
	}
	
	public static string GetFileName(string strFilename)
	{
		int iPos = strFilename.LastIndexOf("/");
        
		if (iPos == -1)
			iPos = strFilename.LastIndexOf("\\");
	
		if (iPos == -1)
			return strFilename;
	
		return strFilename.Substring(iPos+1, strFilename.Length - iPos - 1);
	}
	
	/// <summary>
	/// Strips everything from the last dot, so "a/b.txt" gives "a/b"; a name without a dot comes
	/// back unchanged.
	/// </summary>
	public static string ExtraceFileExt(string strFilename)
	{
		int iPos = strFilename.LastIndexOf(".");
		if (iPos == -1)
			return strFilename;
		return strFilename.Substring(0, iPos);
	}
	
	public static string ChangeFileExt(string strFilename, string strExt)
	{
		int iPos = strFilename.LastIndexOf('.');
		if (iPos != -1)
			return strFilename.Substring(0, iPos) + strExt;
		return strFilename;
	}
	
	public static string GetFileExt(string strFilename)
	{
		int iPos = strFilename.LastIndexOf('.');
		// Keeps the dot, so "b.txt" yields ".txt".
		if (iPos != -1)
			return strFilename.Substring(iPos, strFilename.Length - iPos);
		return strFilename;
	}
}
