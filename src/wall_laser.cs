using UnityEngine;
using System.Collections.Generic;
using System;

public class wall_laser : MonoBehaviour {

    private uint activeConfig;
    public int config = -1;

    /// <summary>
    /// Static lists are shared by every wall_laser. Each Awake re-adds the same presets, and the
    /// key check keeps one entry per preset. The index follows the order of first addition, so the
    /// first call below is 0.
    /// </summary>
    static List<string> unique = new List<string>();
    // All the variables that we need to set 	
    static List<Color> color1 = new List<Color>();
    static List<Color>color2 = new List<Color>();
    static List<float>minInt = new List<float>();
    static List<float>maxInt = new List<float>();
    static List<int>times = new List<int>();
    static List<int>timeInt = new List<int>();
    static List<string>toSet = new List<string>();	

    void Awake(){

        AddConfiguration(getColor(255,0,0,80), getColor(255,0,0,90), 0f, 0f, 40, 0, "_TintColor");
        AddConfiguration(getColor(29,88,220,30), getColor(29,88,220, 40), 0f, 0f, 40, 0,"_TintColor");
    }

    void Start () {
        // If we choose not to change the config in the game the config starts as -1
        if(config != -1){

            // Must be -1 or a valid preset index. With -1, activeConfig keeps its value, which is
            // 0 unless SetConfiguration ran.
            activeConfig = (uint)config;
        }

        // Get the component and, if it exists, update the variables
        RandomColor rc = (RandomColor)gameObject.GetComponent(typeof(RandomColor));
        if (rc != null){
                    
            rc.color1 = color1[(int)activeConfig];
            rc.color2 = color2[(int)activeConfig];
            rc.minInterpolationVariation = minInt[(int)activeConfig];
            rc.maxInterpolationVariation = maxInt[(int)activeConfig];
            rc.timeToInterpolate = times[(int)activeConfig];
            rc.timeInterpolationVariation = timeInt[(int)activeConfig];
            rc.colorToSet = toSet[(int)activeConfig];
        }	
		else{
				Debug.Log("Cannot find the component RandomColor (obj: "+gameObject.name+")");
		}
    }  	

    // Add a color configuration
    void AddConfiguration(Color c1, Color c2, float min, float max, int time, int tInt, string cSet){

        // Check to see if this configuration exists
        string temp = c1.ToString() + c2.ToString() + min.ToString() + max.ToString() + time.ToString() + tInt.ToString() + cSet;
        // All seven lists are appended together, so one index always selects one whole preset.
        if(unique.IndexOf(temp) == -1){
            // Add the configuration if it doesn't exists
            color1.Add(c1);
            color2.Add(c2);
            minInt.Add(min);
            maxInt.Add(max);
            times.Add(time);
            timeInt.Add(tInt);
            toSet.Add(cSet);
            unique.Add(temp);
        }
    }

    // Converts our 0-255 color to a unity color 
    private Color getColor(int r, int g, int b, int a){

        // Each channel is divided by 255, so an alpha of 80 gives about 0.31.
        Color newc = new Color((float)r/(float)255, (float)g/(float)255, (float)b/(float)255, (float)a/(float)255);
        return newc;
    }

    /// <summary>
    /// Only Start reads this, and config replaces it there unless config is -1.
    /// </summary>
    void SetConfiguration(uint config){
        activeConfig = config;
    }
}
