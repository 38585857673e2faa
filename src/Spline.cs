using UnityEngine;

/// <summary>
/// Catmull-Rom spline through the cinematic path nodes. Segment node (2 to count - 2) runs from
/// point node - 1 at t = 0 to point node at t = 1, with points node - 2 and node + 1 shaping it,
/// so the curve goes from the second node to the last but one and the end nodes only set the
/// tangents.
/// </summary>
public class Spline
{
	/// <summary>
	/// Samples per segment for drawing and measuring. It is a float so that step / splineSteps
	/// with an int step gives a fraction.
	/// </summary>
	public float splineSteps = 10f;
	/// <summary>
	/// Length of the curve from GetPoint(2, 0) to its end, summed over the samples.
	/// </summary>
	public float lengthTotal;
	
	private Vector3[] _points = new Vector3[0];
	/// <summary>
	/// Length of the curve from its start to each sample: entry (node - 2) * splineSteps + step.
	/// </summary>
	private float[] _sampleDistance = new float[0];
	
	/// <summary>
	/// Copies the node positions and measures the curve again.
	/// </summary>
	public void Update(Transform[] points)
	{
		_points = new Vector3[points.Length];
		for (int pos = 0; pos < points.Length; pos++)
		{
			_points[pos] = points[pos].position;
		}
		
		int steps = (int)splineSteps;
		int segments = points.Length > 3 ? points.Length - 3 : 0;
		_sampleDistance = new float[segments * steps + 1];
		lengthTotal = 0;
		
		Vector3 prevPoint = GetPoint(2, 0);
		for (int i = 0; i < segments; i++)
		{
			for (int step = 1; step <= steps; step++)
			{
				Vector3 currPoint = GetPoint(i + 2, step / splineSteps);
				lengthTotal += Vector3.Distance(prevPoint, currPoint);
				_sampleDistance[i * steps + step] = lengthTotal;
				prevPoint = currPoint;
			}
		}
	}
	
	/// <summary>
	/// Point of segment node at t (0 to 1).
	/// </summary>
	public Vector3 GetPoint(int node, float t)
	{
		Vector3 p0 = getNode(node - 2);
		Vector3 p1 = getNode(node - 1);
		Vector3 p2 = getNode(node);
		Vector3 p3 = getNode(node + 1);
		
		float t2 = t * t;
		float t3 = t2 * t;
		
		return (p1 * 2f + (p2 - p0) * t + (p0 * 2f - p1 * 5f + p2 * 4f - p3) * t2 + (p1 * 3f - p0 - p2 * 3f + p3) * t3) * 0.5f;
	}
	
	/// <summary>
	/// Point at distance along the curve from its start, clamped to the curve's ends. node is the
	/// segment it lies on.
	/// </summary>
	public Vector3 GetPointAtDistance(float distance, out int node)
	{
		int steps = (int)splineSteps;
		int last = _sampleDistance.Length - 1;
		
		if (last <= 0 || distance <= 0)
		{
			node = 2;
			return GetPoint(2, 0);
		}
		if (distance >= lengthTotal)
		{
			node = 2 + (last - 1) / steps;
			return GetPoint(node, 1);
		}
		
		// Finds the sample span that holds the distance and interpolates inside it.
		int sample = 1;
		while (_sampleDistance[sample] < distance)
		{
			sample++;
		}
		float spanStart = _sampleDistance[sample - 1];
		float spanLength = _sampleDistance[sample] - spanStart;
		float fraction = spanLength > 0 ? (distance - spanStart) / spanLength : 0;
		
		int segment = (sample - 1) / steps;
		float t = ((sample - 1) - segment * steps + fraction) / splineSteps;
		node = segment + 2;
		return GetPoint(node, t);
	}
	
	/// <summary>
	/// Node position with the index held inside the path, so short paths still give a curve.
	/// </summary>
	private Vector3 getNode(int index)
	{
		return _points[Mathf.Clamp(index, 0, _points.Length - 1)];
	}
}
