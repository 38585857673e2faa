/*
 * Base for path-following cinematic objects. Child objects carrying CinObjectNode form the ordered
 * nodes, each with a frameTo keyframe. In edit mode, Update re-collects and renames the nodes, can
 * respace keyframes for constant speed, and draws debug lines. At play time, StartCinematic resets
 * state, then UpdateCinematic each frame (or GoToFrame to seek) turns elapsed time into a frame
 * number. That frame moves objectToTransform either by distance along a spline or linearly between
 * the two nodes around it. point, frameNumbers and the node components all share the child order
 * returned by GetComponentsInChildren.
 */
using System;
using System.Diagnostics;
using UnityEngine;

[ExecuteInEditMode]
public class CinObject : MonoBehaviour
{
    /// <summary>
    /// UsePointRotation slerps between node rotations, and LookAtPath faces the next node or the
    /// travel direction. LookAtObject faces objectToLook, and LookAtEndPoint faces the last node.
    /// The spline branch of moveToCurrentFrame handles only LookAtObject and LookAtEndPoint.
    /// </summary>
    public enum CameraLook
    {
        UsePointRotation, LookAtPath, LookAtObject, LookAtEndPoint
    }
    /// <summary>
    /// Absolute places the object at the path point itself. Relative adds the path's offset to the
    /// position or rotation captured at start.
    /// </summary>
    public enum TransfInterpType
    {
        Absolute, Relative
    }
    /// <summary>
    /// With UseConstantSpeed, the edit-mode Update rewrites the nodes' frameTo values from segment
    /// lengths.
    /// </summary>
    public enum SpeedMove
    {
        UseNodeFrameInfo, UseConstantSpeed
    }
    /// <summary>
    /// getCurrentNode compares this only with Loop, which restarts from frame 0 once the last
    /// segment is reached.
    /// </summary>
    public enum BehaveAtEnd
    {
        StayAtLastNode, Loop, ReturnToFirstNode
    }
    public CameraLook camLookAt;
    public GameObject objectToTransform;
    public TransfInterpType moveType;
    public TransfInterpType rotType;
    public SpeedMove speedMove;
    public BehaveAtEnd behaveAtEnd;

    /// <summary>
    /// Subclass gizmos draw a small blue cube at this object's position when set.
    /// </summary>
    public bool drawOrigin = true;
    /// <summary>
    /// Selects the spline branch of moveToCurrentFrame, and the Spline is created lazily in
    /// updatePoints.
    /// </summary>
    public bool useSpline = true;
	public bool drawSpline = true;
    public bool drawLines = true;
    public GameObject objectToLook;

    /// <summary>
    /// Frames per second, used to turn elapsed seconds into frame numbers and back.
    /// </summary>
    public int frameRate = 30;

    public Color lineColor = Color.blue;
    protected Color splineColor = Color.red;

    /// <summary>
    /// Node transforms in child order, rebuilt by updatePoints. Index i matches frameNumbers[i] and
    /// that node's nodeNumber.
    /// </summary>
    protected Transform[] point;
    protected Spline _spline;

    /// <summary>
    /// Copies of each node's frameTo. getCurrentNode scans them in order, so they need to rise
    /// along the path.
    /// </summary>
    protected int[] frameNumbers;
    /// <summary>
    /// Captured in Awake and again in StartCinematic, and used as the base for Relative movement
    /// and rotation.
    /// </summary>
    protected Vector3 originalObjToTransfPos;
    protected Quaternion originalObjToTransRot;

    /// <summary>
    /// Sum of the straight distances between consecutive nodes, recomputed on each updatePoints.
    /// </summary>
    protected float totalLineLength;

    /// <summary>
    /// Unit vector from the current node toward the next, set by updateTranslationDir. Relative
    /// LookAtPath and CinMovCharacter read it.
    /// </summary>
    protected Vector3 _translationDir;
    protected int currentNode = 0;
    /// <summary>
    /// currentFrame is fractional: accumTime seconds times frameRate.
    /// </summary>
    protected float currentFrame = 0, accumTime = 0;

    // Use this for initialization
    protected void Awake()
    {
        // Nodes are collected first so that point and frameNumbers exist before any playback call.
        // The original transform is captured only if a target is already assigned.
        updatePoints();
        if (objectToTransform != null)
        {
            originalObjToTransfPos = objectToTransform.transform.position;
            originalObjToTransRot = objectToTransform.transform.rotation;
        }
    }

    // Update is called once per frame
    protected void Update()
    {
        //Don't update positions in game mode. Cinematic object's updates his position in UpdateCinematic function
        if (!Application.isPlaying)
        {
            // Runs only outside play mode, so node edits in the editor show up immediately.
            updatePoints();
            if (speedMove == SpeedMove.UseConstantSpeed)
            {
                // With two nodes or fewer, the keyframes are left as the nodes define them.
                if (point.Length > 2)
                {
                    Component[] childs = gameObject.GetComponentsInChildren(typeof(CinObjectNode), true);
                    // Set to the first node the base speed
                    float baseSpeed = frameNumbers[0] / Vector3.Distance(point[0].position, point[1].position);
                    for (int pos = 1; pos < point.Length - 1; pos++)
                    {
                        frameNumbers[pos] = frameNumbers[pos - 1] + Convert.ToInt32(Vector3.Distance(point[pos].position, point[pos + 1].position) * baseSpeed);
                        CinObjectNode go = childs[pos] as CinObjectNode;
                        // Writing back to the node keeps the result, because updatePoints reloads
                        // frameNumbers from frameTo on the next pass.
                        go.frameTo = frameNumbers[pos];
                    }
                }
            }
		}
		// Runs in play mode too, so the path stays visible in the scene view while playing.
		drawDebugLines ();
    }

    /// <summary>
    /// Reallocates arrays only when the node count changes. It renumbers and renames each node,
    /// sums the segment lengths and refreshes the spline from the new positions.
    /// </summary>
    private void updatePoints()
    {
        Component[] childs = gameObject.GetComponentsInChildren(typeof(CinObjectNode),true);
        if (useSpline && _spline == null)
        {
            _spline = new Spline();
        }
        if (point == null || point.Length != childs.Length)
        {
            point = new Transform[childs.Length];
        }
        if (frameNumbers == null || frameNumbers.Length != childs.Length)
        {
            frameNumbers = new int[childs.Length];
        }

        totalLineLength = 0;

        CinObjectNode cinObjectNode;
        for (int pos = 0; pos < childs.Length; pos++)
        {
            cinObjectNode = childs[pos] as CinObjectNode;

            // The hierarchy index becomes the node number, which the subclass gizmos use to choose
            // an icon.
            cinObjectNode.nodeNumber = pos;
            // Any name given to a node in the hierarchy is replaced on every pass.
            cinObjectNode.name = string.Format("node{0}",pos);
            point[pos] = cinObjectNode.gameObject.transform;
            frameNumbers[pos] = cinObjectNode.frameTo;

            if (pos > 0)
            {
                totalLineLength += Vector3.Distance(point[pos].position, point[pos - 1].position);
            }
        }

		// The spline is refreshed whenever it is used, whether or not it is drawn.
		if (useSpline)
			_spline.Update (point);
	}

    /// <summary>
    /// Draws straight lines between consecutive nodes in lineColor and, when enabled, the spline
    /// sampled in splineColor, using Debug.DrawLine.
    /// </summary>
    void drawDebugLines()
    {
        Component[] childs = gameObject.GetComponentsInChildren(typeof(CinObjectNode), true);
        CinObjectNode cinObjectNode;
        for (int pos = 0; pos < childs.Length; pos++)
        {
            cinObjectNode = childs[pos] as CinObjectNode;

            if (pos > 0 && drawLines)
            {
                CinObjectNode cinObjectNodeBefore = childs[pos - 1] as CinObjectNode;
                UnityEngine.Debug.DrawLine(cinObjectNodeBefore.transform.position, cinObjectNode.transform.position, lineColor);
            }
        }
        if (useSpline && drawSpline)
        {
            // Sampling starts at GetPoint(2, 0) and covers i from 2 to point.Length - 2. The
            // stretch from the first node and the stretch to the last node are drawn as straight
            // green lines.
            Vector3 prevPoint = _spline.GetPoint(2, 0);
            UnityEngine.Debug.DrawLine(point[0].position, prevPoint, Color.green);
            for (int i = 2; i < point.Length - 1; i++)
            {
                for (int step = 1; step <= _spline.splineSteps; step++)
                {
                    Vector3 currPoint = _spline.GetPoint(i, step / _spline.splineSteps);
                    UnityEngine.Debug.DrawLine(prevPoint, currPoint, splineColor);
                    prevPoint = currPoint;
                }
            }
            UnityEngine.Debug.DrawLine(prevPoint, point[point.Length - 1].position, Color.green);
        }
    }

    /// <summary>
    /// Returns the first node whose keyframe is above currentFrame, along with the previous
    /// keyframe and its own. For example, with keyframes {30, 60, 90} and frame 45, it returns 1
    /// with prevFrameTo 30 and frameTo 60. Reaching the last node returns 0 and rewinds time under
    /// Loop; otherwise it returns -1. A frame past every keyframe also gives -1.
    /// </summary>
    private int getCurrentNode(out int prevFrameTo, out int frameTo)
    {
        prevFrameTo = 0;
        if (point == null)
        {
            frameTo = 0;
            UnityEngine.Debug.Log("ERROR: point is null");
            return -1;
        }
        for (int pos = 0; pos < point.Length; pos++)
        {
            if (currentFrame < frameNumbers[pos])
            {
                if (pos == point.Length - 1)
                {
                    if (behaveAtEnd == BehaveAtEnd.Loop)
                    {
                        currentFrame = 0;
                        accumTime = 0;
                        frameTo = frameNumbers[0];
                        return 0;
                    }
                }
                else
                {
                    frameTo = frameNumbers[pos];
                    return pos;
                }
            }
            prevFrameTo = frameNumbers[pos];
        }
        frameTo = 0;
        return -1;
    }

    /// <summary>
    /// objectToTransform is dereferenced without a check, so it must be assigned before this runs.
    /// Cinematic.Play(GameObject) assigns it first.
    /// </summary>
    public virtual void StartCinematic()
    {
        currentNode = 0;
        currentFrame = 0;
        accumTime = 0;
        originalObjToTransfPos = objectToTransform.transform.position;
        originalObjToTransRot = objectToTransform.transform.rotation;
    }

    /// <summary>
    /// Time accumulates rather than resetting, so 0.5 seconds at 30 fps gives frame 15.
    /// </summary>
    public virtual void UpdateCinematic()
    {
        accumTime += Time.deltaTime;
        currentFrame = accumTime * frameRate;
        moveToCurrentFrame();
    }

    /// <summary>
    /// Setting accumTime lets later UpdateCinematic calls continue from this frame; for example,
    /// frame 45 at 30 fps gives 1.5 seconds.
    /// </summary>
    public void GoToFrame(int frameNumber)
    {
        currentNode = 0;
        accumTime = (float)frameNumber / frameRate;
        currentFrame = frameNumber;
        moveToCurrentFrame();
    }

    /// <summary>
    /// The spline branch maps frames to distance in proportion to the last keyframe. For example,
    /// with a last keyframe of 120, a spline length of 40 and frame 30, the distance is 10. The
    /// linear branch interpolates between the node pair chosen by getCurrentNode.
    /// </summary>
    private void moveToCurrentFrame()
    {
        if (useSpline)
        {
			float finalFrame = frameNumbers[frameNumbers.Length -1];
			float currentDistance = currentFrame * _spline.lengthTotal / finalFrame;
			int _currentNode;
			Vector3 closestPointInSpline = _spline.GetPointAtDistance (currentDistance, out _currentNode);
            if (moveType == TransfInterpType.Absolute)
            {
                updatePosition(closestPointInSpline);
            }
            else
            {
                // Relative mode measures the offset from the spline's start point, GetPoint(2, 0).
                updatePosition(originalObjToTransfPos + (closestPointInSpline - _spline.GetPoint(2, 0)));
            }
            switch (camLookAt)
            {
                case CameraLook.LookAtObject:
                    objectToTransform.transform.LookAt(objectToLook.transform.position);
                    break;
                case CameraLook.LookAtEndPoint:
                    objectToTransform.transform.LookAt(point[point.Length - 1].transform.position);
                    break;
                default:
                    break;
            }
        }
        else
        {
            int prevFrameTo, frameTo;
            currentNode = getCurrentNode(out prevFrameTo, out frameTo);
            // This is called before the -1 check, and it returns early on a negative node, so the
            // direction keeps its previous value.
            updateTranslationDir(currentNode);
            if (currentNode == -1)
            {
                UnityEngine.Debug.Log("current node is null");
                return;
            }

            // we must calcule the rest
            float t = (currentFrame - prevFrameTo) / (frameTo - prevFrameTo);

            if (currentNode < point.Length - 1)
            {
                if (moveType == TransfInterpType.Absolute)
                {
                    updatePosition(Vector3.Lerp(point[currentNode].position, point[currentNode + 1].position, t));
                }
                else
                {
                    // The interpolated point's offset from this object's own position is added to
                    // the target's original position.
                    updatePosition(originalObjToTransfPos + (Vector3.Lerp(point[currentNode].position, point[currentNode + 1].position, t) - gameObject.transform.position));
                }
            }
            switch (camLookAt)
            {
                case CameraLook.UsePointRotation:
                    if (currentNode < point.Length - 1)
                    {
                        if (rotType == TransfInterpType.Absolute)
                        {
                            objectToTransform.transform.rotation = Quaternion.Slerp(point[currentNode].rotation, point[currentNode + 1].rotation, t);
                        }
                        else
                        {
                            Quaternion dif = Quaternion.Slerp(point[currentNode].rotation, point[currentNode + 1].rotation, t);
                            // Each Euler axis adds the slerped angle minus this object's angle to
                            // the original angle.
                            objectToTransform.transform.rotation = Quaternion.Euler(originalObjToTransRot.eulerAngles.x + (dif.eulerAngles.x - gameObject.transform.rotation.eulerAngles.x),
                                                                                    originalObjToTransRot.eulerAngles.y + (dif.eulerAngles.y - gameObject.transform.rotation.eulerAngles.y),
                                                                                    originalObjToTransRot.eulerAngles.z + (dif.eulerAngles.z - gameObject.transform.rotation.eulerAngles.z));
                        }
                    }
                    break;
                case CameraLook.LookAtPath:
                    if (currentNode < point.Length - 1)
                    {
                        if (moveType == TransfInterpType.Absolute)
                        {
                            objectToTransform.transform.LookAt(point[currentNode + 1].transform);
                        }
                        else
                        {
                            // Relative movement does not pass through the node positions, so the
                            // object faces along the travel direction instead of at the next node.
                            objectToTransform.transform.LookAt(objectToTransform.transform.position + _translationDir);
                        }
                        // Keeps only the yaw so the object stays upright while turning along the
                        // path.
                        objectToTransform.transform.eulerAngles = new Vector3(0f, objectToTransform.transform.eulerAngles.y, 0f);
                    }
                    break;
                case CameraLook.LookAtObject:
                    objectToTransform.transform.LookAt(objectToLook.transform.position);
                    break;
                case CameraLook.LookAtEndPoint:
                    objectToTransform.transform.LookAt(point[point.Length - 1].transform);
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Returns the live array, not a copy.
    /// </summary>
    public int[] GetKeyframes()
    {
        return frameNumbers;
    }

    /// <summary>
    /// From the last node, the direction points back toward node 0. The direction is logged on
    /// every call.
    /// </summary>
    private void updateTranslationDir(int curNode)
    {
        if (curNode < 0)
        {
            return;
        }
        int destNode = 0;
        if (curNode < point.Length - 1)
        {
            destNode = curNode + 1;
        }
        _translationDir = point[destNode].position - point[curNode].position;
        _translationDir.Normalize();
        UnityEngine.Debug.Log(_translationDir);
    }

    /// <summary>
    /// Hook for subclasses; CinMovCharacter replaces the direct placement with controller movement.
    /// </summary>
    protected virtual void updatePosition(Vector3 pos)
    {
        objectToTransform.transform.position = pos;
    }
}
