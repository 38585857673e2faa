/*
 * Builds a ribbon trail behind a followed transform. Each physics step copies the target's pose,
 * writes a fresh left/right edge pair into the head of a point buffer, converts the buffer to
 * local space for the mesh, then shifts every pair one slot back, dropping the oldest. Begin
 * collapses all pairs onto the current edge and shows the mesh; End hides it.
 */
using UnityEngine;

public class TransformTrail : MonoBehaviour
{

	public Material trailMaterial;
	public Transform tranformFollowed;
	public float width = 0.2f ;
	public float dec = 0.05f;		
	public int length = 9;
	public float minAngle = 5;
	public float minDistance = 0.05f;
	
	public float updateTime = 0.01f;
	
	MeshFilter trailMesh;
	/// <summary>
	/// Point and vertex buffers hold length pairs, so both need length*2 entries.
	/// </summary>
	Vector3[] point, vertices;
	Vector2[] uv ;
	Color[] colors;
	int[] triangles ;
	Mesh m;
	float deltaRot;
	Vector3	dif1,dif2,left,right;
	Matrix4x4 localSpaceTransform;
	float deltaTimeDec;

	void LateUpdate()
	{
	}

	void FixedUpdate()
	{
		if(tranformFollowed == null)
			return;
		
		transform.position = tranformFollowed.position;
		transform.rotation = tranformFollowed.rotation;
		
		
		deltaTimeDec = Time.deltaTime * dec;
		
		// Pulls neighbouring points toward each other by deltaTimeDec of their gap; for example,
		// dec 0.05 with a 0.02-second step gives 0.001.
		for(int i = length*2 -1;i>2;i-- )
		{
			dif1 = point[i-2] + (point[i-3] - point[i-2])  * (1- deltaTimeDec);
			dif2 = point[i-2] + (point[i-3] - point[i-2]) * deltaTimeDec;
			point[i-2]=dif2;
			point[i-3]=dif1;
		}
		
		point[0] = transform.position + transform.rotation * left ;
		
		point[1] =  transform.position + transform.rotation * right ;
			
		
		// Mesh vertices are local to this object, so world-space points are converted before
		// upload.
		localSpaceTransform = transform.worldToLocalMatrix;
		for(int i=0;i<length*2;i++)
		{
			vertices[i]= localSpaceTransform.MultiplyPoint( point[i] );
		}
		
		m.vertices = vertices;
		trailMesh.mesh = m;
		
		// Shifts each pair back by two indices so next step's head pair lands in slots 0 and 1.
		for(int i = length*2 -1;i>2;i-- )
		{
			point[i]=	point[i-2];
			point[i-1]=	point[i-3];
			
		}
	}
	
	public void Begin()
	{
		for(int i = 0; i < length; i ++)
		{
			vertices[i*2+0]= transform.position + transform.rotation * left;			
			vertices[i*2+1]= transform.position + transform.rotation * right;
		}
		
		m.vertices = vertices;
		m.uv = uv;
		m.triangles = triangles;
		trailMesh.mesh = m;

		trailMesh.renderer.enabled = true;
	}

	public void End()
	{
		trailMesh.renderer.enabled = false;
	}
}
