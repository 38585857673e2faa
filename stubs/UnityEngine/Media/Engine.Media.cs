// Stand-in for the engine: the media half of the host runtime (GUI record, audio record, frame hooks).
using System.Collections.Generic;

namespace UnityEngine
{
	public static partial class Engine
	{
		/// <summary>One immediate-mode GUI item drawn this frame.</summary>
		public class GuiItem
		{
			/// <summary>"Button", "Label", "Box", "Texture", "TextField" or "Slider".</summary>
			public string Kind;
			/// <summary>The text, the texture's name, or the slider value.</summary>
			public string Text;
			/// <summary>Screen rectangle (GUI space, y down) after GUI.matrix and the group offsets.</summary>
			public Rect Rect;
			/// <summary>GUI.color when the item was drawn.</summary>
			public Color Color;

			public override string ToString()
			{
				return Kind + " \"" + Text + "\" (" + Rect.x + ", " + Rect.y + ", " + Rect.width + ", " + Rect.height + ")";
			}
		}

		/// <summary>Items drawn by OnGUI this frame, in drawing order; cleared before each frame's OnGUI pass.</summary>
		public static List<GuiItem> GuiRecord { get; } = new List<GuiItem>();

		/// <summary>Names of the audio clips played (AudioSource.Play, AudioSource.PlayClipAtPoint), in order.</summary>
		public static List<string> AudioPlayed { get; } = new List<string>();

		static partial void MediaFrameStart()
		{
			WWW.FrameStart();
		}

		static partial void MediaAfterFixedUpdate()
		{
			Physics.UpdateTriggers();
		}

		static partial void MediaAnimate(float dt)
		{
			Animation.AdvanceAll(dt);
		}

		static partial void MediaBeforeGUI()
		{
			GuiRecord.Clear();
			GUI.BeginFrame();
		}

		static partial void MediaAfterGUI()
		{
			GUI.EndFrame();
		}

		static partial void MediaReset()
		{
			GuiRecord.Clear();
			AudioPlayed.Clear();
			GUI.ResetState();
			WWW.ResetState();
			Physics.ResetState();
			Shader.ResetState();
		}
	}
}
