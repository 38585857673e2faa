/*
 * Holds global settings as static fields with built-in defaults, four of which can be overwritten
 * from XML. LoadFromStream wraps the bytes, and parse walks every configvar element, passing its
 * id and value attributes to setConfigVariable. setConfigVariable matches ids without regard to
 * case and ignores unknown ones. The remaining fields keep their defaults or are assigned by other
 * code.
 */
using System;
using System.Collections;
using System.Xml;
using System.IO;

using UnityEngine;

public class ConfigParams
{
    // Build-in data members
    public static int release = 3;
    public static string starWarsTextPath = "";
    public static string trivia = "";
    public static bool canGoFullScreen = true;
    public static string LegoWebSite = "http://portal.example/Signin.aspx";
    public static float masterVolume = 1f;
    public static float backgroundVolume = 1f;
    public static float fxVolume = 1f;
    public static float musicVolume = 1f;
    public static bool godMode;
    public static string returnURL;
    public static string GameVersion = "1.7.3c";
    public static string XmlVersion = "?";
    public static string ObiWanDataPage;
    public static string AnakinDataPage;
    public static string AsajjDataPage;
    public static string DookuDataPage;
    
    //interface members
    public static void LoadFromStream( byte[] xmlData )
    {
        MemoryStream ms = new MemoryStream( xmlData );
        parse( ms );
        ms.Close();
    }

    //implementation members
    private static bool parse( Stream stream )
    {
        XmlTextReader xtr = new XmlTextReader( stream );
        // With no resolver, external DTDs and entities referenced by the document are not fetched.
        xtr.XmlResolver = null;
        Hashtable ht = new Hashtable();

        while( xtr.Read( ) )
        {
            string name = xtr.Name;
            int i;

            switch( xtr.NodeType )
            {
                case XmlNodeType.Element:
                    switch( String.Intern( name ) )
                    {
                        case "configvar":
                            if( xtr.HasAttributes )
                            {
                                // The table is cleared for each element, so each element's
                                // attributes are collected afresh.
                                ht.Clear();
                                for( i=0; i<xtr.AttributeCount; ++i )
                                {
                                    xtr.MoveToAttribute( i );
                                    ht.Add( xtr.Name, xtr.Value );
                                }
                            }
                            // If id or value is missing, the lookup yields null and ToString
                            // throws, which ends the parse with an exception.
                            setConfigVariable( ht["id"].ToString(), ht["value"].ToString() );
                            break;
                    }
                    break;
            }
        }

        xtr.Close();
        return true;
    }

    private static void setConfigVariable( string id, string val )
    {
        if( String.Compare( id, "STAR_WARS_TEXT", true ) == 0 )
        {
            starWarsTextPath = val;
        }
        else if( String.Compare( id, "CAN_GO_FULLSCREEN", true ) == 0 )
        {
            int i;
            // Only the exact text "0" turns full screen off; any other value, such as "false" or
            // "00", turns it on.
            if(String.Compare(val, "0" ) == 0)
                i = 0;
            else
                i = 1;
            canGoFullScreen = (i==0)?false:true;
        }
        else if( String.Compare( id, "RELEASE", true ) == 0 )
        {
            // Non-numeric text makes Convert.ToInt32 throw a FormatException, which ends the
            // parse.
            release = Convert.ToInt32( val );
        }
        else if( String.Compare( id, "VERSION", true ) == 0 )
        {
            XmlVersion = val;
        }
    }
}
