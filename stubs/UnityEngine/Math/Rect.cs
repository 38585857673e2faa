// Stand-in for the engine: screen/GUI rectangle (x, y = top-left corner in GUI space).
namespace UnityEngine
{
	public struct Rect
	{
		private float _x;
		private float _y;
		private float _width;
		private float _height;

		public Rect(float x, float y, float width, float height)
		{
			_x = x;
			_y = y;
			_width = width;
			_height = height;
		}

		public float x { get { return _x; } set { _x = value; } }
		public float y { get { return _y; } set { _y = value; } }
		public float width { get { return _width; } set { _width = value; } }
		public float height { get { return _height; } set { _height = value; } }

		internal float xMin { get { return _x; } }
		internal float yMin { get { return _y; } }
		internal float xMax { get { return _x + _width; } }
		internal float yMax { get { return _y + _height; } }

		// As in the engine: the min edges are inside, the max edges are not; z is ignored.
		public bool Contains(Vector3 point)
		{
			return point.x >= xMin && point.x < xMax && point.y >= yMin && point.y < yMax;
		}
	}
}
