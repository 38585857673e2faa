/*
 * Static name-to-mesh cache shared by all callers until ClearAll. AddMesh keeps the first mesh for
 * a name and ignores later ones; GetMesh returns null for unknown names.
 */
using UnityEngine;
using System.Collections.Generic;

public class MeshManager
{
    static Dictionary<string, Mesh> _tileMeshes = new Dictionary<string, Mesh>();

    public static Mesh GetMesh(string meshName)
    {
        if (_tileMeshes.ContainsKey(meshName))
        {
            return _tileMeshes[meshName];
        }

        return null;
    }

    public static void AddMesh(string meshName, Mesh newMesh)
    {
        if (!_tileMeshes.ContainsKey(meshName))
        {
            _tileMeshes.Add(meshName, newMesh);
        }
    }

    public static void ClearAll()
    {
        _tileMeshes.Clear();
    }
}
