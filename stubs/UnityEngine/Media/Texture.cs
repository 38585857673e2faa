// Stand-in for the engine: textures hold a size and, on demand, a plain pixel buffer; nothing is drawn.
namespace UnityEngine
{
	public enum TextureFormat
	{
		RGB24 = 3,
		ARGB32 = 5
	}

	public enum FilterMode
	{
		Bilinear = 1,
		Trilinear = 2
	}

	public enum TextureWrapMode
	{
		Repeat = 0,
		Clamp = 1
	}

	public class Texture : Object
	{
		internal int _width;
		internal int _height;

		public int width { get { return _width; } }
		public int height { get { return _height; } }
		public FilterMode filterMode { get; set; }
		public TextureWrapMode wrapMode { get; set; }
		public int anisoLevel { get; set; }
	}

	public class Texture2D : Texture
	{
		private Color[] _pixels;

		public Texture2D(int width, int height)
			: this(width, height, TextureFormat.ARGB32, true)
		{
		}

		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			_width = width < 0 ? 0 : width;
			_height = height < 0 ? 0 : height;
			filterMode = FilterMode.Bilinear;
			anisoLevel = 1;
		}

		/// <summary>Reads the size from a PNG header (IHDR); returns false when the bytes are not a PNG.</summary>
		public bool LoadImage(byte[] data)
		{
			int w, h;
			if (!TryReadPngSize(data, out w, out h))
				return false;
			_width = w;
			_height = h;
			_pixels = null;
			return true;
		}

		/// <summary>Pixels of a block, row by row from the bottom; pixels outside the texture read as clear.</summary>
		public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
		{
			if (blockWidth < 0) blockWidth = 0;
			if (blockHeight < 0) blockHeight = 0;
			Color[] result = new Color[blockWidth * blockHeight];
			if (_pixels == null)
				return result;
			for (int j = 0; j < blockHeight; j++)
			{
				int sy = y + j;
				if (sy < 0 || sy >= _height) continue;
				for (int i = 0; i < blockWidth; i++)
				{
					int sx = x + i;
					if (sx < 0 || sx >= _width) continue;
					result[j * blockWidth + i] = _pixels[sy * _width + sx];
				}
			}
			return result;
		}

		/// <summary>Writes a block; pixels outside the texture are dropped.</summary>
		public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors, int miplevel)
		{
			if (colors == null || blockWidth <= 0 || blockHeight <= 0)
				return;
			EnsurePixels();
			for (int j = 0; j < blockHeight; j++)
			{
				int dy = y + j;
				if (dy < 0 || dy >= _height) continue;
				for (int i = 0; i < blockWidth; i++)
				{
					int dx = x + i;
					int src = j * blockWidth + i;
					if (dx < 0 || dx >= _width || src >= colors.Length) continue;
					_pixels[dy * _width + dx] = colors[src];
				}
			}
		}

		public void Apply()
		{
		}

		public void Apply(bool updateMipmaps)
		{
		}

		/// <summary>There is no rendered screen: the block reads as opaque black.</summary>
		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
		{
			int w = (int)source.width, h = (int)source.height;
			if (w <= 0 || h <= 0)
				return;
			Color[] black = new Color[w * h];
			for (int i = 0; i < black.Length; i++)
				black[i] = new Color(0f, 0f, 0f, 1f);
			SetPixels(destX, destY, w, h, black, 0);
		}

		private void EnsurePixels()
		{
			if (_pixels == null || _pixels.Length != _width * _height)
				_pixels = new Color[_width * _height];
		}

		internal static bool TryReadPngSize(byte[] data, out int width, out int height)
		{
			width = 0;
			height = 0;
			byte[] sig = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A };
			if (data == null || data.Length < 24)
				return false;
			for (int i = 0; i < sig.Length; i++)
				if (data[i] != sig[i])
					return false;
			if (data[12] != (byte)'I' || data[13] != (byte)'H' || data[14] != (byte)'D' || data[15] != (byte)'R')
				return false;
			width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
			height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
			return width > 0 && height > 0;
		}
	}

	/// <summary>Type only (the image effect's OnRenderImage parameters).</summary>
	public class RenderTexture : Texture
	{
	}
}
