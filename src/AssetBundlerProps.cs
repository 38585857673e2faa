/*
 * Inspector data listing the assets to bundle and the bundle file name.
 */
using System;
using UnityEngine;

public class AssetBundlerProps : MonoBehaviour
{
    public UnityEngine.Object[] assetsToBundle;
    public string bundleName = "noname.bundle";
	
	public AssetBundlerProps()
	{
		
	}
}
