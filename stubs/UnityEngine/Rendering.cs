// Stand-in for the Unity engine (UnityEngine): rendering, animation, sound and physics state.
// There is no renderer: materials, textures and cameras hold their values for the scripts and
// the host, and drawing calls draw nothing.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public enum CameraClearFlags
	{
		Skybox = 1,
		SolidColor = 2,
		Depth = 3,
		Nothing = 4
	}

	public enum TextureFormat
	{
		RGB24 = 3,
		RGBA32 = 4
	}

	public class Shader : Object
	{
	}

	public class Material : Object
	{
		public Shader shader;
		internal readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		internal readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		internal readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

		public Material(Shader shader)
		{
			this.shader = shader;
			name = "";
		}

		public Material(Material source)
		{
			name = source.name;
			shader = source.shader;
			CopyPropertiesFromMaterial(source);
		}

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

		public Color GetColor(string propertyName)
		{
			Color c;
			return colors.TryGetValue(propertyName, out c) ? c : new Color(0, 0, 0, 0);
		}

		public void SetColor(string propertyName, Color value)
		{
			colors[propertyName] = value;
		}

		public float GetFloat(string propertyName)
		{
			float f;
			return floats.TryGetValue(propertyName, out f) ? f : 0f;
		}

		public void SetFloat(string propertyName, float value)
		{
			floats[propertyName] = value;
		}

		public Texture GetTexture(string propertyName)
		{
			Texture t;
			return textures.TryGetValue(propertyName, out t) ? t : null;
		}

		public void SetTexture(string propertyName, Texture value)
		{
			textures[propertyName] = value;
		}

		public void CopyPropertiesFromMaterial(Material source)
		{
			foreach (KeyValuePair<string, Color> p in source.colors)
				colors[p.Key] = p.Value;
			foreach (KeyValuePair<string, float> p in source.floats)
				floats[p.Key] = p.Value;
			foreach (KeyValuePair<string, Texture> p in source.textures)
				textures[p.Key] = p.Value;
		}

		public bool SetPass(int pass)
		{
			return true;
		}

		/// <summary>The name and every property, for the host.</summary>
		public override string ToString()
		{
			List<string> values = new List<string>();
			foreach (KeyValuePair<string, Color> p in colors)
				values.Add(p.Key + " " + p.Value);
			foreach (KeyValuePair<string, float> p in floats)
				values.Add(p.Key + " " + p.Value.ToString("F3", System.Globalization.CultureInfo.InvariantCulture));
			foreach (KeyValuePair<string, Texture> p in textures)
				values.Add(p.Key + " " + (p.Value ? p.Value.name : "none"));
			return name + ": " + string.Join(", ", values);
		}
	}

	public class Texture : Object
	{
		public int width;
		public int height;
	}

	public class Texture2D : Texture
	{
		public TextureFormat format = TextureFormat.RGBA32;

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height)
		{
			this.format = format;
		}

		/// <summary>There is no frame buffer to read: the texture stays blank.</summary>
		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
		{
		}

		public void Apply()
		{
		}

		/// <summary>The blank (black) image as a PNG file.</summary>
		public byte[] EncodeToPNG()
		{
			MemoryStream raw = new MemoryStream();
			using (ZLibStream z = new ZLibStream(raw, CompressionLevel.Optimal, true))
			{
				byte[] row = new byte[1 + width * 3];
				for (int y = 0; y < height; y++)
					z.Write(row, 0, row.Length);
			}
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			byte[] header = new byte[13];
			BigEndian(header, 0, width);
			BigEndian(header, 4, height);
			header[8] = 8;
			header[9] = 2;
			Chunk(png, "IHDR", header);
			Chunk(png, "IDAT", raw.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void BigEndian(byte[] b, int at, int v)
		{
			b[at] = (byte)(v >> 24);
			b[at + 1] = (byte)(v >> 16);
			b[at + 2] = (byte)(v >> 8);
			b[at + 3] = (byte)v;
		}

		static void Chunk(Stream s, string type, byte[] data)
		{
			byte[] b = new byte[12 + data.Length];
			BigEndian(b, 0, data.Length);
			for (int i = 0; i < 4; i++)
				b[4 + i] = (byte)type[i];
			Array.Copy(data, 0, b, 8, data.Length);
			uint crc = 0xFFFFFFFF;
			for (int i = 4; i < 8 + data.Length; i++)
			{
				crc ^= b[i];
				for (int k = 0; k < 8; k++)
					crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			}
			BigEndian(b, 8 + data.Length, (int)~crc);
			s.Write(b, 0, b.Length);
		}
	}

	public class Cubemap : Texture
	{
	}

	/// <summary>There is no camera device; the texture keeps its playing state.</summary>
	public class WebCamTexture : Texture
	{
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}

	public class Mesh : Object
	{
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
	}

	public class Renderer : Component
	{
		Material[] slots = new Material[1];
		bool ownCopy;

		public bool enabled = true;

		public Material sharedMaterial
		{
			get { return slots.Length > 0 ? slots[0] : null; }
			set
			{
				slots[0] = value;
				ownCopy = false;
			}
		}

		/// <summary>The renderer's own copy of its first material, made on first use.</summary>
		public Material material
		{
			get
			{
				if (!ownCopy && slots[0] != null)
				{
					slots[0] = new Material(slots[0]);
					slots[0].name += " (Instance)";
					ownCopy = true;
				}
				return slots[0];
			}
			set { sharedMaterial = value; }
		}

		public Material[] sharedMaterials
		{
			get { return (Material[])slots.Clone(); }
			set { materials = value; }
		}

		/// <summary>A copy of the slots; a change takes effect when the array is assigned back.</summary>
		public Material[] materials
		{
			// Each slot still holds the shared material, while Unity's materials getter hands back
			// instanced copies of every material.
			get { return (Material[])slots.Clone(); }
			set
			{
				slots = (Material[])value.Clone();
				ownCopy = false;
			}
		}
	}

	public class SkinnedMeshRenderer : Renderer
	{
		internal readonly SortedDictionary<int, float> weights = new SortedDictionary<int, float>();

		public void SetBlendShapeWeight(int index, float value)
		{
			weights[index] = value;
		}

		public float GetBlendShapeWeight(int index)
		{
			float w;
			return weights.TryGetValue(index, out w) ? w : 0f;
		}
	}

	public class Camera : Behaviour
	{
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public Color backgroundColor = Color.black;
		public float fieldOfView = 60f;

		/// <summary>A perspective ray from the camera through the screen point (origin bottom left).</summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			float tan = (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			float aspect = (float)Screen.width / Screen.height;
			Vector3 local = new Vector3((2f * position.x / Screen.width - 1f) * tan * aspect, (2f * position.y / Screen.height - 1f) * tan, 1f);
			return new Ray(transform.position, transform.rotation * local);
		}
	}

	public static class Graphics
	{
		public static void DrawMeshNow(Mesh mesh, Matrix4x4 matrix)
		{
		}
	}

	public class AnimationClip : Object
	{
		public float length = 1f;
	}

	public class AnimationState
	{
		public string name;
		public float speed = 1f;
		public float normalizedTime;
		public float length = 1f;
		public bool enabled;
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				return states.TryGetValue(name, out s) ? s : null;
			}
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			states[newName] = new AnimationState { name = newName, length = clip.length };
		}

		public bool Play(string animation)
		{
			AnimationState s = this[animation];
			if (s == null)
				return false;
			// The other clips stay enabled here, while Unity's Play stops the other animations on
			// the same layer.
			s.enabled = true;
			return true;
		}

		/// <summary>Stops the clip and rewinds it.</summary>
		public void Stop(string name)
		{
			AnimationState s = this[name];
			if (s != null)
			{
				s.enabled = false;
				s.normalizedTime = 0;
			}
		}

		internal void Advance()
		{
			foreach (AnimationState s in states.Values)
				if (s.enabled && s.speed != 0)
					s.normalizedTime = Mathf.Clamp01(s.normalizedTime + s.speed * Time.deltaTime / s.length);
		}
	}

	public class AudioClip : Object
	{
		public float length { get; private set; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			AudioClip clip = new AudioClip();
			clip.name = name;
			clip.length = (float)lengthSamples / frequency;
			return clip;
		}
	}

	/// <summary>There is no sound device; the source keeps its play time with game time.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float time;
		public bool isPlaying { get; private set; }

		public void Play()
		{
			time = 0;
			isPlaying = clip != null;
		}

		public void Stop()
		{
			isPlaying = false;
			time = 0;
		}

		internal void Advance()
		{
			if (!isPlaying)
				return;
			time += Time.deltaTime;
			if (time >= clip.length)
				Stop();
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;

		internal virtual bool Hit(Ray ray, out float distance)
		{
			distance = 0;
			return false;
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;

		internal override bool Hit(Ray ray, out float distance)
		{
			// The center is added in world space and the radius ignores the transform's scale,
			// while Unity places both in the object's scaled local space.
			Vector3 toCenter = transform.position + center - ray.origin;
			float along = Vector3.Dot(toCenter, ray.direction);
			float miss = Vector3.Dot(toCenter, toCenter) - along * along;
			float half = radius * radius - miss;
			distance = along - Mathf.Sqrt(Math.Max(half, 0));
			return half >= 0 && along + Mathf.Sqrt(half) >= 0;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		/// <summary>The slab test in the box's own space.</summary>
		internal override bool Hit(Ray ray, out float distance)
		{
			Quaternion toLocal = Quaternion.Inverse(transform.rotation);
			// The size is not multiplied by the transform's scale here, unlike Unity's box
			// collider.
			Vector3 o = toLocal * (ray.origin - transform.position) - center;
			Vector3 d = toLocal * ray.direction;
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, hs = { size.x / 2, size.y / 2, size.z / 2 };
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(ds[i]) < 1e-8f)
				{
					if (Math.Abs(os[i]) > hs[i])
					{
						distance = 0;
						return false;
					}
					continue;
				}
				float t1 = (-hs[i] - os[i]) / ds[i], t2 = (hs[i] - os[i]) / ds[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			distance = Math.Max(near, 0);
			return near <= far && far >= 0;
		}
	}

	public static class Physics
	{
		/// <summary>The nearest collider of an active object on the masked layers.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			bool found = false;
			foreach (GameObject go in Engine.gameObjects)
			{
				if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0)
					continue;
				foreach (Component c in go.components)
				{
					float d;
					Collider col = c as Collider;
					// A collider the ray starts inside can count as a hit here, which Unity's
					// Raycast does not report.
					if (col && col.enabled && col.Hit(ray, out d) && d <= maxDistance && (!found || d < hitInfo.distance))
					{
						found = true;
						hitInfo = new RaycastHit { collider = col, distance = d, point = ray.GetPoint(d) };
					}
				}
			}
			return found;
		}
	}
}
