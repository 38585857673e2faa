/*
 * Plays a sequence of Texture2D frames, loaded from a Resources folder, in place of this
 * GuiTexture's texture. Play starts a repeating interval of 1/FPS seconds that calls swapTexture.
 * swapTexture shows the current frame and then moves the index according to playMode. The original
 * texture is kept so the modes that stop can restore it.
 */
using System;
using UnityEngine;

public class GuiAnimatedTexture : GuiTexture 
{
	
	public enum playModes {PlayOnce, Loop, Bounce, LoopBounce, RandomFrames};
	public playModes playMode;
	
	public string animatedTexturePath = "";
	public float FPS = 30f;
	public bool playOnStart = true;	
	
	int currentTextureNum = 0;
	bool playingForward = true;
	
	UnityEngine.Object[] textures;
	Texture2D replacingTexture;
	Texture2D originalTexture;
    int playIntervalId;
    bool intervalStarted = false;
		
	protected override void Start()
	{
		base.Start();
		
		originalTexture = texture;
		
		// With an empty path no frames load, so textures stays null and swapTexture returns at
		// once.
		if (animatedTexturePath == "")
		{
		   print("Texture Path missing in AnimatedTexture ID: " + name);
		}
		
		else
		{
			textures = Resources.LoadAll(animatedTexturePath, typeof( Texture2D ));
			
			// The Application.isPlaying check keeps playback from starting outside play mode.
			if ( playOnStart == true && Application.isPlaying) 
			{
				Play();
			}
				
		}
		
	}
	
	public void Play()
	{
		currentTextureNum = 0;
		playingForward = true;
		// Any running interval is cleared first, so calling Play again never stacks timers.
		if (intervalStarted)
		{
			Interval.ClearInterval(playIntervalId);
		}
		// Float division: at 30 FPS the interval is about 0.033 seconds.
		float intervalDurationInSeconds = 1/FPS;
        playIntervalId = Interval.SetInterval(intervalDurationInSeconds, new TimerElapsed(swapTexture), true);
        intervalStarted = true;
    }
	
    private void swapTexture(object source, System.EventArgs e)
	{
		// A frame count of zero also returns here, because index 0 is not below Length 0.
		if(textures == null || currentTextureNum >= textures.Length)
		{
			return;
		}
		
		replacingTexture = (Texture2D)textures[currentTextureNum];
		texture = replacingTexture;
	   
		switch (playMode)
		{
		
		case playModes.PlayOnce:
			
			currentTextureNum++;

			if (currentTextureNum == textures.Length)
			{
				texture = originalTexture;
				Interval.ClearInterval(playIntervalId);
				intervalStarted = false;
			}
			
			break;
			
		case playModes.Loop:
						
			currentTextureNum++;
			
			if (currentTextureNum == textures.Length) 
			{
				currentTextureNum = 0;
			}
			
			break;
			
		// With three frames the index runs 0,1,2,2,1,0; the step below 0 then restores the
		// original texture and clears the interval.
		case playModes.Bounce:
			
			if (playingForward)
			{
				
				currentTextureNum++;
			
				if (currentTextureNum == textures.Length) 
				{
					currentTextureNum--;
					playingForward = false;
				}
				
			} 
			
			else 
			{
				
				currentTextureNum--;
				
				if (currentTextureNum < 0)
				{
					texture = originalTexture;
				   	Interval.ClearInterval(playIntervalId);
				   	intervalStarted = false;
				}
				
			}
			
			break;
			
		// The same as Bounce, but at -1 the index goes back to 0 and plays forward again, so each
		// end frame repeats: 2,2 and 0,0.
		case playModes.LoopBounce:
			
			if (playingForward)
			{
				
				currentTextureNum++;
			
				if (currentTextureNum == textures.Length) 
				{
					currentTextureNum--;
					playingForward = false;
				}
				
			} 
			
			else 
			{
				
				currentTextureNum--;
				
				if (currentTextureNum < 0) 
				{
					currentTextureNum++;
					playingForward = true;
				}
				
			}
			
			break;
			
		case playModes.RandomFrames:
			
			// Picks any index except the current one, so the same frame never shows twice in a
			// row.
			currentTextureNum = randomRangeExcept(0, textures.Length, currentTextureNum);
			
			break;
		
		}
		
	}
	
	private int randomRangeExcept(int min, int max, int exc)
	{
		// With only one possible index no other index exists, so returning min keeps the retry
		// loop from running forever.
		if (max - min <= 1)
		{
			return min;
		}
		
		// The int overload of Random.Range excludes max, so with max 4 and exc 2 the result is 0,
		// 1 or 3.
		int num = (int)Mathf.Floor(UnityEngine.Random.Range(min, max));
		
		while( num == exc)
		{
			num = (int)Mathf.Floor(UnityEngine.Random.Range(min, max));
		}
		
		return num;
	}
	
}
