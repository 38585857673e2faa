/*
 * Scrolls another object's material texture by adding valx and valy to a running offset every
 * frame.
 */
using UnityEngine;

public class offset : MonoBehaviour
{
    public GameObject go;
    public float valx;
    public float valy;
    private float texx, texy;
    void Start()
    {
    }
    void Update()
    {
      texx += valx;
      texy += valy;
      go.renderer.material.mainTextureOffset = new Vector2(texx,texy);
    }
}
