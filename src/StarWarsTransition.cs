/*
 * Covers the screen with a quad showing a snapshot of the current frame, then wipes it away by
 * scrolling an alpha texture with a tween. Start builds the quad in front of the camera, picks a
 * random UV layout that also sets the tween range, grabs the screen, raises NewRoomReady, binds
 * the material and schedules start after 4 seconds. The tween callbacks raise TransitionStarted
 * and move the alpha offset; at the end they raise TransitionFinished and remove the quad and this
 * component.
 */
using UnityEngine;
using System;


public class StarWarsTransition : Tweenable 
{
	
	Texture2D screenTex;
    public event TransitionHandler TransitionFinished;
	public event TransitionHandler TransitionStarted;
	public event TransitionHandler NewRoomReady;
	
	GameObject plane;
	bool trans = false;
	
	Material mat;

	
	void Awake()
	{
		// Keeps this object alive through a scene load, so the wipe can play over the new room.
		DontDestroyOnLoad( this );
	}
	
	void Start()
	{
		// Must exist before transitionUV runs, because that method writes the tween's begin and
		// finish values.
		this.t = new Tween(this, None.easeNone, 0f, 0.5f, 1.5f, true);
		Debug.Log("transition starts here");
		
		plane = new GameObject("plane");
		Mesh planeMesh = new Mesh();
		plane.AddComponent(typeof(MeshFilter));
	    plane.AddComponent(typeof(MeshRenderer));
		
		// vertices
		Vector3[] v = new Vector3[] {
			ScreenPos(0, 0), ScreenPos(Screen.width, 0), ScreenPos(0, Screen.height), ScreenPos(Screen.width, Screen.height)
		};
		
		// The vertices are the bottom-left, bottom-right, top-left and top-right screen corners,
		// placed one unit beyond the near clip plane; uv2 maps them to the full texture.
		Vector2[] uvs2 =  new Vector2[]
		{
			getUV(0,0), getUV(1,0), getUV(0,1), getUV(1,1),
		};

		// triangle indexes
		int[] t = new int[] {
			0, 2, 3,
			0, 3, 1
		};
		
		
		// Triangles 0,2,3 and 0,3,1 split the quad along its bottom-left to top-right diagonal.
		planeMesh.vertices = v;
	    planeMesh.normals = new Vector3[4];
		planeMesh.uv = transitionUV();
		planeMesh.uv2 = uvs2;
	    planeMesh.triangles = t;

		planeMesh.RecalculateNormals();
		
		// The snapshot is taken before setMaterial, which binds screenTex as _MainTex.
		TakeSnapshot();
		
		if(NewRoomReady!=null)
		{
			NewRoomReady(this);
		}
		
		setMaterial();
	
		plane.transform.parent =transform;
		plane.transform.localScale = Vector3.one;

		
		// Calls the method named start on this component after 4 seconds.
		Invoke("start",4);
		
	}

	public override void onMotionStarted(Tween tween)
	{
		if(TransitionStarted!=null)
		{
			TransitionStarted(this);
		}
		
	}
	
	// OVERRIDES
	
	public override void onMotionChanged(Tween tween)
	{
		if(mat == null) setMaterial();
		// The alpha mask slides horizontally with the tween value.
		mat.SetTextureOffset("_AlphaTex", new Vector2(value,0));
	}
	 
	public override void onMotionFinished(Tween tween)
	{
		mat.SetTextureOffset("_AlphaTex", new Vector2(-value,0));
		
		
		if(TransitionFinished!=(null))
		{
	        TransitionFinished(this);       
		}
		// Removes the quad and this component after the listeners have run.
		Destroy(plane);
		Destroy(this);
		
	}
	
	private void Update()
	{
		update();
	}
	
	 
	
	private void setMaterial()
	{
		MeshRenderer mesh = plane.GetComponent(typeof(MeshRenderer)) as MeshRenderer;
		mesh.material.shader = Shader.Find("StarWars/TransitionPlane");
		mesh.material.SetTexture("_MainTex", screenTex);
		mesh.material.SetTexture("_AlphaTex", Resources.Load("TransitionTransparency", typeof(Texture2D)) as Texture2D);
		mesh.material.SetColor("_Color",Color.white);
		mesh.material.SetColor("_Emission",new Color(0.4f,0.4f,0.4f,1));
		mesh.material.SetColor("_SpecColor",Color.black);
		mesh.material.SetFloat("_Shininess",0.1f);
		mat = mesh.material;
		mat.SetTextureOffset("_AlphaTex", new Vector2(t.begin,0));
	}
	
	private Vector3 ScreenPos(float posX, float posY) 
	{
		// Needs a Camera on this object.
		return camera.ScreenToWorldPoint(new Vector3(posX, posY, this.camera.nearClipPlane + 1));
	}
	
	private Vector2 getUV(float x, float y)
	{
		Vector2 UV = new Vector2(x, y);
		return UV;
	}
	
	private Vector2[] transitionUV()
	{
		// Picks an integer from 0 to 6. The primary UVs use only the u span from 0.53 to 1, with
		// mid at 1 - 0.47 / 2 = 0.765, in seven orientations. Each case sets the tween to run from
		// 0 to -0.5, or to -0.3 for case 6.
		int index = UnityEngine.Random.RandomRange(0, 7);

		Vector2[] UVs = new Vector2[0];
		
		float divisor =0.53f;
		float mid = 1- (1 - divisor) /2f ;
		switch (index)
		{
			case 0:
				UVs =  new Vector2[]
				{
					getUV(divisor,0),	getUV(1,0), getUV(divisor,1),getUV(1,1),
				};
				t.begin = 0;
				t.finish = -0.5f;
				break;

			case 1:
				UVs =  new Vector2[]
				{
					getUV(1,0),			getUV(divisor,0),		getUV(1,1),			getUV(divisor,1),
				};
				t.begin = 0;
				t.finish = -0.5f;
				break;

			case 2:
				UVs =  new Vector2[]
				{
					getUV(divisor,1),			getUV(divisor,0),			getUV(1,1),			getUV(1,0),
				};
				t.begin = 0;
				t.finish = -0.5f;
				break;
			
			case 3:
				UVs =  new Vector2[]
				{
					getUV(1,0),			getUV(1,1),			getUV(divisor,0),			getUV(divisor,1),
				};
				t.begin = 0;
				t.finish = -0.5f;
				break;
			
			case 4:
				UVs =  new Vector2[]
				{
					getUV(divisor,0.5f),			getUV(mid,0),			getUV(mid,1),			getUV(1,0.5f),
				};
				t.begin = 0;
				t.finish = -0.5f;
				break;

			case 5:
				UVs =  new Vector2[]
				{
					getUV(mid,1),			getUV(1,0.5f),			getUV(mid,0),			getUV(divisor,0.5f),
				};
				t.begin = 0;
				t.finish = -0.5f;
				break;

			case 6:
				UVs =  new Vector2[]
				{
					getUV(mid,1),			getUV(divisor,0.5f),			getUV(divisor,0.5f),			getUV(mid,0),
				};
				t.begin = 0;
				t.finish = -0.3f;
				break;
			
		}
		return UVs;
	}
	
	
	public void TakeSnapshot()
    {
        // Reads the whole screen into an RGB texture without mipmaps; Apply uploads the pixels so
        // the material can use them.
        screenTex = new Texture2D(Screen.width,
                Screen.height, TextureFormat.RGB24, false);
        screenTex.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0,0,false);
		
		screenTex.wrapMode = TextureWrapMode.Clamp;
		screenTex.anisoLevel = 10;
		screenTex.filterMode = FilterMode.Trilinear;
		
		screenTex.Apply();
    }

}
