using UnityEngine;
using System.Collections.Generic;
using System;

public class wall_laser_line : MonoBehaviour {

    private uint activeConfig;
    public int config = -1;

    /// <summary>
    /// These lists are shared by all wall_laser_line objects and are separate from wall_laser's
    /// lists. The key check stops repeated Awake calls from adding duplicate presets.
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
        AddConfiguration(getColor(181,8,80, 50), getColor(181,8,80, 60), 0f,0f,40,0,"_TintColor");
        AddConfiguration(getColor(146,175,196,28), getColor(146,175,196,35), 0f,0f,40,0,"_TintColor");
    }

    void Start () {
        // If we choose not to change the config in the game the config starts as -1
        if(config != -1){

            // With -1, activeConfig stays as it was (0 by default). Any other value must be 0 or 1
            // with the two presets added.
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
    }
    // Add a color configuration
    void AddConfiguration(Color c1, Color c2, float min, float max, int time, int tInt, string cSet){

        // Check to see if this configuration exists
        string temp = c1.ToString() + c2.ToString() + min.ToString() + max.ToString() + time.ToString() + tInt.ToString() + cSet;
        // The parallel lists stay the same length because all seven grow in one step.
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

        // For example, 196/255 gives about 0.77.
        Color newc = new Color((float)r/(float)255, (float)g/(float)255, (float)b/(float)255, (float)a/(float)255);
        return newc;
    }

    /// <summary>
    /// This takes effect only before Start runs, and only while config is -1.
    /// </summary>
    void SetConfiguration(uint config){
        activeConfig = config;
    }

}
