// Stand-in for the engine: cameras, renderers, materials, meshes and lights as plain data; nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// A perspective (or orthographic) view of Screen.width x Screen.height pixels looking down the
	/// transform's +Z, with a vertical field of view.
	/// </summary>
	public class Camera : Behaviour
	{
		private float _fieldOfView = 60f;
		private bool _orthographic;
		private float _orthographicSize = 5f;
		private float _nearClipPlane = 0.3f;

		/// <summary>The first enabled camera on an active object tagged "MainCamera", else the first enabled camera.</summary>
		public static Camera main
		{
			get
			{
				Camera first = null;
				Object[] found = Object.FindObjectsOfType(typeof(Camera));
				if (found == null)
					return null;
				foreach (Object o in found)
				{
					Camera c = o as Camera;
					if (c == null || !c.enabled)
						continue;
					GameObject go = c.gameObject;
					if (go == null || !go.active)
						continue;
					if (go.tag == "MainCamera")
						return c;
					if (first == null)
						first = c;
				}
				return first;
			}
		}

		/// <summary>No render pass here: the same as main.</summary>
		public static Camera current { get { return main; } }

		/// <summary>Old name of main.</summary>
		public static Camera mainCamera { get { return main; } }

		/// <summary>Vertical field of view in degrees.</summary>
		public float fieldOfView
		{
			get { return _fieldOfView; }
			set { _fieldOfView = value; }
		}

		public bool orthographic
		{
			get { return _orthographic; }
			set { _orthographic = value; }
		}

		/// <summary>Half the view height in world units when orthographic.</summary>
		public float orthographicSize
		{
			get { return _orthographicSize; }
			set { _orthographicSize = value; }
		}

		public float nearClipPlane
		{
			get { return _nearClipPlane; }
			set { _nearClipPlane = value; }
		}

		/// <summary>Screen point (pixels, y up) plus a depth z in world units in front of the camera.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float w = Math.Max(1, Screen.width), h = Math.Max(1, Screen.height);
			float nx = position.x / w * 2f - 1f;
			float ny = position.y / h * 2f - 1f;
			float aspect = w / h;
			Vector3 local;
			if (_orthographic)
			{
				local = new Vector3(nx * _orthographicSize * aspect, ny * _orthographicSize, position.z);
			}
			else
			{
				float tanHalf = (float)Math.Tan(_fieldOfView * 0.5f * Math.PI / 180.0);
				local = new Vector3(nx * tanHalf * aspect * position.z, ny * tanHalf * position.z, position.z);
			}
			Transform t = transform;
			return t.position + t.rotation * local;
		}

		/// <summary>World point to screen pixels (y up); z is the depth in front of the camera. The inverse of ScreenToWorldPoint.</summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			float w = Math.Max(1, Screen.width), h = Math.Max(1, Screen.height);
			float aspect = w / h;
			Transform t = transform;
			Quaternion r = t.rotation;
			Quaternion inv = new Quaternion(-r.x, -r.y, -r.z, r.w);
			Vector3 local = inv * (position - t.position);
			float nx, ny;
			if (_orthographic)
			{
				nx = local.x / (_orthographicSize * aspect);
				ny = local.y / _orthographicSize;
			}
			else
			{
				float tanHalf = (float)Math.Tan(_fieldOfView * 0.5f * Math.PI / 180.0);
				float z = local.z != 0f ? local.z : 1e-6f;
				nx = local.x / (tanHalf * aspect * z);
				ny = local.y / (tanHalf * z);
			}
			return new Vector3((nx + 1f) * 0.5f * w, (ny + 1f) * 0.5f * h, local.z);
		}
	}

	public class Renderer : Component
	{
		private bool _enabled = true;
		private Material[] _materials = new Material[0];

		public bool enabled
		{
			get { return _enabled; }
			set { _enabled = value; }
		}

		/// <summary>The renderer's own copy of its first material (made on first access; also when none is set).</summary>
		public Material material
		{
			get
			{
				if (_materials.Length == 0 || _materials[0] == null)
				{
					Material m = new Material((Shader)null);
					m.name = "Material (Instance)";
					m._owner = this;
					SetFirst(m);
				}
				else if (!ReferenceEquals(_materials[0]._owner, this))
				{
					Material m = _materials[0].Instance();
					m._owner = this;
					_materials[0] = m;
				}
				return _materials[0];
			}
			set { SetFirst(value); }
		}

		public Material sharedMaterial
		{
			get { return _materials.Length > 0 ? _materials[0] : null; }
			set { SetFirst(value); }
		}

		public Material[] sharedMaterials
		{
			get { return (Material[])_materials.Clone(); }
			set { _materials = value != null ? (Material[])value.Clone() : new Material[0]; }
		}

		/// <summary>World box of the mesh (MeshFilter), else a unit box on the transform.</summary>
		public Bounds bounds
		{
			get
			{
				MeshFilter mf = GetComponent(typeof(MeshFilter)) as MeshFilter;
				Mesh m = mf != null ? mf.sharedMesh : null;
				if (m != null && m.HasVertices)
				{
					Bounds lb = m.bounds;
					return Collider.BoxToWorld(transform, lb.center, lb.size);
				}
				return Collider.BoxToWorld(transform, Vector3.zero, Vector3.one);
			}
		}

		private void SetFirst(Material m)
		{
			if (_materials.Length == 0)
				_materials = new Material[1];
			_materials[0] = m;
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SkinnedMeshRenderer : Renderer
	{
	}

	public class MeshFilter : Component
	{
		private Mesh _mesh;

		/// <summary>The filter's own copy of the shared mesh (made on first access; an empty mesh when none).</summary>
		public Mesh mesh
		{
			get
			{
				if (_mesh == null)
				{
					_mesh = new Mesh();
					_mesh._owner = this;
				}
				else if (!ReferenceEquals(_mesh._owner, this))
				{
					_mesh = _mesh.Instance();
					_mesh._owner = this;
				}
				return _mesh;
			}
			set
			{
				_mesh = value;
				// A mesh made by a script belongs to the first filter it is given to.
				if (value != null && (object)value._owner == null)
					value._owner = this;
			}
		}

		public Mesh sharedMesh
		{
			get { return _mesh; }
			set { _mesh = value; }
		}
	}

	public class Mesh : Object
	{
		private Vector3[] _vertices = new Vector3[0];
		private int[] _triangles = new int[0];
		private Vector3[] _normals = new Vector3[0];
		private Vector2[] _uv = new Vector2[0];
		private Vector2[] _uv2 = new Vector2[0];
		private Bounds _bounds = new Bounds(Vector3.zero, Vector3.zero);
		internal MeshFilter _owner; // the filter whose .mesh made or took this mesh

		public Mesh()
		{
		}

		/// <summary>A copy is returned and stored, as in the engine; setting recomputes bounds.</summary>
		public Vector3[] vertices
		{
			get { return (Vector3[])_vertices.Clone(); }
			set
			{
				_vertices = value != null ? (Vector3[])value.Clone() : new Vector3[0];
				RecalculateBounds();
			}
		}

		public int[] triangles
		{
			get { return (int[])_triangles.Clone(); }
			set { _triangles = value != null ? (int[])value.Clone() : new int[0]; }
		}

		public Vector3[] normals
		{
			get { return (Vector3[])_normals.Clone(); }
			set { _normals = value != null ? (Vector3[])value.Clone() : new Vector3[0]; }
		}

		public Vector2[] uv
		{
			get { return (Vector2[])_uv.Clone(); }
			set { _uv = value != null ? (Vector2[])value.Clone() : new Vector2[0]; }
		}

		public Vector2[] uv2
		{
			get { return (Vector2[])_uv2.Clone(); }
			set { _uv2 = value != null ? (Vector2[])value.Clone() : new Vector2[0]; }
		}

		/// <summary>Local box around the vertices.</summary>
		public Bounds bounds { get { return _bounds; } }

		public int subMeshCount { get { return 1; } }

		/// <summary>Vertex normals from the triangles (area-weighted face normals).</summary>
		public void RecalculateNormals()
		{
			float[] acc = new float[_vertices.Length * 3];
			for (int i = 0; i + 2 < _triangles.Length; i += 3)
			{
				int a = _triangles[i], b = _triangles[i + 1], c = _triangles[i + 2];
				if (a < 0 || b < 0 || c < 0 || a >= _vertices.Length || b >= _vertices.Length || c >= _vertices.Length)
					continue;
				Vector3 e1 = _vertices[b] - _vertices[a], e2 = _vertices[c] - _vertices[a];
				float nx = e1.y * e2.z - e1.z * e2.y, ny = e1.z * e2.x - e1.x * e2.z, nz = e1.x * e2.y - e1.y * e2.x;
				foreach (int v in new[] { a, b, c })
				{
					acc[v * 3] += nx;
					acc[v * 3 + 1] += ny;
					acc[v * 3 + 2] += nz;
				}
			}
			Vector3[] n = new Vector3[_vertices.Length];
			for (int v = 0; v < n.Length; v++)
			{
				Vector3 s = new Vector3(acc[v * 3], acc[v * 3 + 1], acc[v * 3 + 2]);
				float len = s.magnitude;
				n[v] = len > 0f ? s * (1f / len) : Vector3.zero;
			}
			_normals = n;
		}

		public void Optimize()
		{
		}

		internal bool HasVertices { get { return _vertices.Length > 0; } }

		private void RecalculateBounds()
		{
			if (_vertices.Length == 0)
			{
				_bounds = new Bounds(Vector3.zero, Vector3.zero);
				return;
			}
			Vector3 lo = _vertices[0], hi = _vertices[0];
			foreach (Vector3 v in _vertices)
			{
				lo = new Vector3(Math.Min(lo.x, v.x), Math.Min(lo.y, v.y), Math.Min(lo.z, v.z));
				hi = new Vector3(Math.Max(hi.x, v.x), Math.Max(hi.y, v.y), Math.Max(hi.z, v.z));
			}
			Bounds b = new Bounds(Vector3.zero, Vector3.zero);
			b.SetMinMax(lo, hi);
			_bounds = b;
		}

		// The copy MeshFilter.mesh hands out.
		internal Mesh Instance()
		{
			Mesh m = new Mesh();
			m.name = (name ?? "") + " Instance";
			m._vertices = (Vector3[])_vertices.Clone();
			m._triangles = (int[])_triangles.Clone();
			m._normals = (Vector3[])_normals.Clone();
			m._uv = (Vector2[])_uv.Clone();
			m._uv2 = (Vector2[])_uv2.Clone();
			m._bounds = _bounds;
			return m;
		}
	}

	/// <summary>Shader properties are kept in dictionaries by name; "_Color" and "_MainTex" always exist.</summary>
	public class Material : Object
	{
		private readonly Dictionary<string, Color> _colors = new Dictionary<string, Color>();
		private readonly Dictionary<string, float> _floats = new Dictionary<string, float>();
		private readonly Dictionary<string, Matrix4x4> _matrices = new Dictionary<string, Matrix4x4>();
		private readonly Dictionary<string, Texture> _textures = new Dictionary<string, Texture>();
		private readonly Dictionary<string, Vector2> _offsets = new Dictionary<string, Vector2>();
		private readonly Dictionary<string, Vector2> _scales = new Dictionary<string, Vector2>();
		internal Renderer _owner; // the renderer whose .material made this copy

		public Material(Shader shader)
		{
			this.shader = shader;
			name = "";
		}

		public Shader shader { get; set; }

		public Color color
		{
			get { return GetColor("_Color"); }
			set { SetColor("_Color", value); }
		}

		public Texture mainTexture
		{
			get { return GetTexture("_MainTex"); }
			set { SetTexture("_MainTex", value); }
		}

		public Vector2 mainTextureOffset
		{
			get { return GetTextureOffset("_MainTex"); }
			set { SetTextureOffset("_MainTex", value); }
		}

		public bool HasProperty(string propertyName)
		{
			return propertyName == "_Color" || propertyName == "_MainTex"
				|| _colors.ContainsKey(propertyName) || _floats.ContainsKey(propertyName)
				|| _matrices.ContainsKey(propertyName)
				|| _textures.ContainsKey(propertyName) || _offsets.ContainsKey(propertyName)
				|| _scales.ContainsKey(propertyName);
		}

		/// <summary>Unset colours read as white.</summary>
		public Color GetColor(string propertyName)
		{
			Color c;
			return _colors.TryGetValue(propertyName, out c) ? c : Color.white;
		}

		public void SetColor(string propertyName, Color color)
		{
			_colors[propertyName] = color;
		}

		public float GetFloat(string propertyName)
		{
			float f;
			return _floats.TryGetValue(propertyName, out f) ? f : 0f;
		}

		public void SetFloat(string propertyName, float value)
		{
			_floats[propertyName] = value;
		}

		/// <summary>Nothing sets vectors here, so every one reads as zero.</summary>
		public Vector4 GetVector(string propertyName)
		{
			return new Vector4();
		}

		public void SetMatrix(string propertyName, Matrix4x4 matrix)
		{
			_matrices[propertyName] = matrix;
		}

		public Texture GetTexture(string propertyName)
		{
			Texture t;
			return _textures.TryGetValue(propertyName, out t) ? t : null;
		}

		public void SetTexture(string propertyName, Texture texture)
		{
			_textures[propertyName] = texture;
		}

		public Vector2 GetTextureOffset(string propertyName)
		{
			Vector2 v;
			return _offsets.TryGetValue(propertyName, out v) ? v : new Vector2(0f, 0f);
		}

		public void SetTextureOffset(string propertyName, Vector2 offset)
		{
			_offsets[propertyName] = offset;
		}

		public void SetTextureScale(string propertyName, Vector2 scale)
		{
			_scales[propertyName] = scale;
		}

		// The copy Renderer.material hands out.
		internal Material Instance()
		{
			Material m = new Material(shader);
			m.name = (name ?? "") + " (Instance)";
			foreach (KeyValuePair<string, Color> kv in _colors) m._colors[kv.Key] = kv.Value;
			foreach (KeyValuePair<string, float> kv in _floats) m._floats[kv.Key] = kv.Value;
			foreach (KeyValuePair<string, Matrix4x4> kv in _matrices) m._matrices[kv.Key] = kv.Value;
			foreach (KeyValuePair<string, Texture> kv in _textures) m._textures[kv.Key] = kv.Value;
			foreach (KeyValuePair<string, Vector2> kv in _offsets) m._offsets[kv.Key] = kv.Value;
			foreach (KeyValuePair<string, Vector2> kv in _scales) m._scales[kv.Key] = kv.Value;
			return m;
		}
	}

	public class Shader : Object
	{
		private static readonly Dictionary<string, Shader> s_shaders = new Dictionary<string, Shader>();

		/// <summary>Every shader name is found (a Shader with that name).</summary>
		public static Shader Find(string name)
		{
			string key = name ?? "";
			Shader s;
			if (!s_shaders.TryGetValue(key, out s) || s == null)
			{
				s = new Shader();
				s.name = key;
				s_shaders[key] = s;
			}
			return s;
		}

		public bool isSupported { get { return true; } }

		internal static void ResetState()
		{
			s_shaders.Clear();
		}
	}

	public class Light : Behaviour
	{
		private Color _color = Color.white;

		public Color color
		{
			get { return _color; }
			set { _color = value; }
		}
	}

	/// <summary>Legacy particles: nothing is simulated.</summary>
	public class ParticleEmitter : Component
	{
		private bool _emit = true;

		public bool emit
		{
			get { return _emit; }
			set { _emit = value; }
		}

		public void Emit()
		{
		}
	}

	/// <summary>Editor drawing: no-ops.</summary>
	public class Gizmos
	{
		public static Color color { get; set; }

		public static void DrawCube(Vector3 center, Vector3 size)
		{
		}

		public static void DrawIcon(Vector3 center, string name)
		{
		}

		public static void DrawLine(Vector3 from, Vector3 to)
		{
		}
	}
}
