using UnityEngine;

public partial class Lightsaber
{
    /// <summary>
    /// Builds the blade: the trail history and sample buffers at the current pose, the mesh on
    /// this object (a flat blade per sample, joined along its centre line to the next sample and
    /// closed at both ends), and haloCount * 2 halo children that copy that mesh.
    /// </summary>
    void CreateLightSaber()
    {
        // interpolationCount + 1 samples per stored segment, plus the oldest pose itself; with
        // the defaults 2 * 4 + 1 = 9.
        count = prevCount * (interpolationCount + 1) + 1;

        positions = new Vector3[prevCount + 3];
        rotations = new Quaternion[prevCount + 1];
        for (int i = 0; i < positions.Length; i++)
        {
            positions[i] = transform.position;
        }
        for (int i = 0; i < rotations.Length; i++)
        {
            rotations[i] = transform.rotation;
        }

        finalPositions = new Vector3[count];
        finalRotations = new Quaternion[count];
        for (int i = 0; i < count; i++)
        {
            finalPositions[i] = transform.position;
            finalRotations[i] = transform.rotation;
        }

        // The blade runs up local y: 0 to 2 across its base, 3 to 5 across its tip, and 6 to 9
        // the tip and base of the two end caps. GenerateLightsaber scales the tip by largo.
        corner[0] = new Vector3(-radio, 0, 0);
        corner[1] = Vector3.zero;
        corner[2] = new Vector3(radio, 0, 0);
        corner[3] = new Vector3(-radio, 1, 0);
        corner[4] = new Vector3(0, 1, 0);
        corner[5] = new Vector3(radio, 1, 0);
        corner[6] = new Vector3(0, 1, -radio);
        corner[7] = new Vector3(0, 0, -radio);
        corner[8] = new Vector3(0, 1, radio);
        corner[9] = new Vector3(0, 0, radio);

        point = new Vector3[count * 6 + 4];
        vertex = new Vector3[count * 6 + 4];
        uv = new Vector2[count * 6 + 4];
        index = new int[(count * 4 + (count - 1) * 2 + 4) * 3];

        int t = 0;
        for (int i = 0; i < count; i++)
        {
            int v = i * 6;
            for (int c = 0; c < 6; c++)
            {
                uv[v + c] = new Vector2(i / (count - 1f), c < 3 ? 0 : 1);
            }

            // The blade itself: two quads side by side.
            t = addQuad(t, v + 0, v + 3, v + 4, v + 1);
            t = addQuad(t, v + 1, v + 4, v + 5, v + 2);

            // The swept trail between this sample and the next.
            if (i < count - 1)
            {
                t = addQuad(t, v + 1, v + 4, v + 10, v + 7);
            }
        }

        int e = count * 6;
        int last = (count - 1) * 6;
        uv[e + 0] = new Vector2(0, 1);
        uv[e + 1] = new Vector2(0, 0);
        uv[e + 2] = new Vector2(1, 1);
        uv[e + 3] = new Vector2(1, 0);
        t = addQuad(t, e + 1, e + 0, 4, 1);
        addQuad(t, last + 1, last + 4, e + 2, e + 3);

        lightsaberFilter = GetComponent(typeof(MeshFilter)) as MeshFilter;
        if (lightsaberFilter == null)
        {
            lightsaberFilter = gameObject.AddComponent(typeof(MeshFilter)) as MeshFilter;
        }
        mRenderer = GetComponent(typeof(MeshRenderer)) as MeshRenderer;
        if (mRenderer == null)
        {
            mRenderer = gameObject.AddComponent(typeof(MeshRenderer)) as MeshRenderer;
        }

        lightsaberMesh = new Mesh();
        lightsaberMesh.vertices = vertex;
        lightsaberMesh.uv = uv;
        lightsaberMesh.triangles = index;
        lightsaberFilter.mesh = lightsaberMesh;

        // The halos sit on the blade's own transform, because they draw its local-space mesh.
        haloGo = new GameObject[haloCount * 2];
        halo = new HaloGenerator[haloCount * 2];
        for (int i = 0; i < halo.Length; i++)
        {
            haloGo[i] = new GameObject("Halo" + i);
            haloGo[i].transform.parent = transform;
            haloGo[i].transform.localPosition = Vector3.zero;
            haloGo[i].transform.localRotation = Quaternion.identity;

            halo[i] = haloGo[i].AddComponent(typeof(HaloGenerator)) as HaloGenerator;
            halo[i].lightsaber = gameObject;
            halo[i].lightsaberMaterial = saberMaterials[(int)defaultMaterial];
            // Each halo is wider than the one before, so the glow spreads outward.
            halo[i].thickness = thickness * (i + 1);
        }
    }

    /// <summary>
    /// Writes the two triangles of quad a-b-c-d into index from position t, and returns the
    /// position after them.
    /// </summary>
    int addQuad(int t, int a, int b, int c, int d)
    {
        index[t++] = a;
        index[t++] = b;
        index[t++] = c;
        index[t++] = a;
        index[t++] = c;
        index[t++] = d;
        return t;
    }
}
