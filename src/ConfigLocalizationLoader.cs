/*
 * Fetches one configuration file without blocking and passes its bytes first to the string table
 * and then to the config parser. StartLoadFromWeb stores the name and starts the request. Callers
 * poll IsDone or the progress and then call ParseLoadFromWeb. RetryLoadFromWeb sends the request
 * again with the stored name. Editor and desktop builds read a local file instead of the given
 * address.
 */
using System;

using UnityEngine;

public class ConfigLocalizationLoader
{
    static WWW _strWWW = null;
    static string _strError = null;
    static string _strConfigFile;

	//interface members
    public static void StartLoadFromWeb(string configFile)
	{
        _strConfigFile = configFile;
        // The editor reads from a Deploy folder one level above the data path. Standalone players
        // read two levels up, and other platforms use the argument as given.
        if(Application.platform == RuntimePlatform.OSXEditor || 
            Application.platform == RuntimePlatform.WindowsEditor)
            _strWWW = new WWW("file://" + Application.dataPath + "/../Deploy/" + FileUtil.GetFileName(configFile));
        else if(Application.platform == RuntimePlatform.OSXPlayer || 
            Application.platform == RuntimePlatform.WindowsPlayer)
            _strWWW = new WWW("file://" + Application.dataPath + "/../../" + FileUtil.GetFileName(configFile));
        else
            _strWWW = new WWW(configFile);
	}

    /// <summary>
    /// StartLoadFromWeb must have run first, because this reuses the name it stored.
    /// </summary>
    public static void RetryLoadFromWeb()
    {
        if(Application.platform == RuntimePlatform.OSXEditor || 
            Application.platform == RuntimePlatform.WindowsEditor)
            _strWWW = new WWW("file://" + Application.dataPath + "/../Deploy/" + FileUtil.GetFileName(_strConfigFile));
        else if(Application.platform == RuntimePlatform.OSXPlayer || 
            Application.platform == RuntimePlatform.WindowsPlayer)
            _strWWW = new WWW("file://" + Application.dataPath + "/../../" + FileUtil.GetFileName(_strConfigFile));
        else
            _strWWW = new WWW(_strConfigFile);
    }

    public static float GetLoadFromWebProgress()
    {
        if( _strWWW != null )
        {
            return _strWWW.progress;
        }
        // Before any request exists, progress reports 0.
        return 0;
    }

    public static bool IsDone()
    {
        return _strWWW != null && _strWWW.isDone;
    }

    /// <summary>
    /// Call this only once IsDone is true. The first parser that throws stops the process, and the
    /// error text records which parser failed and the byte count.
    /// </summary>
    public static bool ParseLoadFromWeb()
    {
        try
        {
            Strings.LoadFromStream(_strWWW.bytes);
        }
        catch(Exception ex)
        {
            _strError = "Strings Parsing (" + _strWWW.bytes.Length.ToString() + "). " + ex.Message;
            return false;
        }

        try
        {
            ConfigParams.LoadFromStream(_strWWW.bytes);
        }
        catch(Exception ex)
        {
            _strError = "Config Parsing (" + _strWWW.bytes.Length.ToString() + "). " + ex.Message;
            return false;
        }

        return true;
    }

    public static string GetErrorMsg()
    {
        return _strError;
    }

    public static string GetConfigFileName()
    {
        return _strConfigFile;
    }

}
