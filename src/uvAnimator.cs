using UnityEngine;

public class UVAnimator : MonoBehaviour
{
    public int colCount;
    public int rowCount;
    public int colStart;
    public int rowStart;
    public int totalCells;
    public int fps;
    public bool restartEveryWake;
    
    private Vector2 offset;
    private Vector2 size;
    private int index;
    
    private float uIndex;
    private float vIndex;

    private float time;
    
    // Update is called once per frame
    void Update()
    {
        time += Time.deltaTime;
        
        // fps is cells per second. totalCells, colCount and rowCount must be nonzero.
        index = (int)(time * fps);

        //repeat when exhausting all cells
        index = index % totalCells;
        
        //Size of every cell
        size.x = (1.0f/colCount);
        size.y=  (1.0f/rowCount);
        
        
        // On a 4x4 sheet, index 5 gives column 1 and row 1, for an offset of (0.25, 0.5).
        uIndex = index % colCount;
        vIndex = index /colCount;
        
        
        //split into horizontal and vertical index
    
        offset.x = (uIndex + colStart) * size.x ;
        // V starts at the bottom, so rows are counted down from the top edge.
        offset.y = 1-size.y - (vIndex + rowStart) * size.y;
        
        
        //build offset
        //v coordinate is the bottom of the image in opengl so we need to invert.
        
        renderer.material.SetTextureOffset("_MainTex", offset);
        renderer.material.SetTextureScale("_MainTex", size);
    }
    
    void OnEnable()
    {
    	// Without this flag, playback resumes from the time it had when disabled.
    	if(restartEveryWake)
    		time = 0f;
    }
}
