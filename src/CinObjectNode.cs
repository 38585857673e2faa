/*
 * Marks a child as a path node and holds its keyframe. CinObject sets nodeNumber and reads
 * frameTo.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CinObjectNode : MonoBehaviour
{
    [HideInInspector]
    public int nodeNumber;
    public int frameTo;
}
