using UnityEngine;

[ExecuteInEditMode]
public class Cinematic : MonoBehaviour
{
    /// <summary>
    /// Not read anywhere in this class.
    /// </summary>
    public bool leaveElementsAtLastPoint = false;

    bool play = false;
    CinObject[] _cinObjs;

    void Awake()
    {
        // Only active children are collected here, since includeInactive is not passed.
        Component[] childs = gameObject.GetComponentsInChildren(typeof(CinObject));
        if (childs != null)
        {
            _cinObjs = new CinObject[childs.Length];
            for (int pos = 0; pos < childs.Length; pos++)
            {
                _cinObjs[pos] = childs[pos] as CinObject;
            }
        }
    }

    void LateUpdate()
    {
        // In edit mode the child list is gathered again each frame so it matches the hierarchy
        // while editing.
        if(!Application.isPlaying)
        {
            Component[] childs = gameObject.GetComponentsInChildren(typeof(CinObject));
            if (childs != null)
            {
                _cinObjs = new CinObject[childs.Length];
                for (int pos = 0; pos < childs.Length; pos++)
                {
                    _cinObjs[pos] = childs[pos] as CinObject;
                }
            }
            else
                _cinObjs = null;
        }

        // Children only advance while play is set; Stop freezes them where they are.
        if (play)
        {
            if (_cinObjs != null)
            {
                for (int i = 0; i < _cinObjs.Length; i++)
                {
                    _cinObjs[i].UpdateCinematic();
                }
            }
        }
    }

    /// <summary>
    /// Start the cinematic without providing an object to transform.
    /// </summary>
    public void Play()
    {
        
        // _cinObjs is filled in Awake, so Play must not be called before it.
        for (int i = 0; i < _cinObjs.Length; i++)
        {
            _cinObjs[i].StartCinematic();
        }
        play = true;
    }

    /// <summary>
    /// Play the cinematic specifying an object to transform
    /// </summary>
    public void Play(GameObject objectToTransform)
    {
        
        for (int i = 0; i < _cinObjs.Length; i++)
        {
            // Every child gets the same object to move, replacing what the inspector assigned.
            _cinObjs[i].objectToTransform = objectToTransform;
            _cinObjs[i].StartCinematic();
        }
        play = true;
    }

    /// <summary>
    /// Stop the cinematic, even if it's a looped one
    /// </summary>
    public void Stop()
    {
        play = false;
    }

    /// <summary>
    /// Returns the cinematic playing status
    /// </summary>
	/// <returns><c>true</c>, if cinematic is still playing, <c>false</c> otherwise.</returns>
    public bool IsPlaying()
    {
        return play;
    }

    /// <summary>
    /// Transforms your objects to the frame position
    /// </summary>
    public void GoToFrame(int frameNumber)
    {
        // Applies to each child on its own frame clock; the play state is left unchanged.
        for (int i = 0; i < _cinObjs.Length; i++)
        {
            _cinObjs[i].GoToFrame(frameNumber);
        }
    }

    /// <summary>
    /// Return the CinObjects children elements
    /// </summary>
    public CinObject[] GetCinObjects()
    {
        return _cinObjs;
    }
}
