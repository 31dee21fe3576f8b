// Stand-in of the Unity engine (not the engine): renderers, sprites, animation, sound, particles,
// cameras, text and textures keep only the state a run shows. Nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine
{
	public class Sprite : Object
	{
		/// <summary>A blank placeholder sprite with a name (the art is not here).</summary>
		public Sprite(string name) { this.name = name; }
	}
	public class Texture : Object { public int width, height; }

	public static class Resources
	{
		internal static Dictionary<string, Object> cache = new Dictionary<string, Object>();
		/// <summary>A blank sprite of that name: the same one for the same name.</summary>
		public static T Load<T>(string path) where T : Object
		{
			// Unlike Unity, which returns null when no asset exists at the path, this stub makes
			// and caches a blank Sprite for any path when asked for a Sprite or Object. Every
			// other type gets null.
			if (typeof(T) != typeof(Sprite) && typeof(T) != typeof(Object)) return null;
			if (!cache.TryGetValue(path, out Object o)) cache[path] = o = new Sprite(path);
			return (T)o;
		}
	}

	public class Material : Object
	{
		Dictionary<string, Color> colors = new Dictionary<string, Color>();
		Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>(), scales = new Dictionary<string, Vector2>();
		public Material() { }
		public Material(Material m)
		{
			name = m.name;
			colors = new Dictionary<string, Color>(m.colors); offsets = new Dictionary<string, Vector2>(m.offsets); scales = new Dictionary<string, Vector2>(m.scales);
		}
		public void SetColor(string n, Color c) { colors[n] = c; }
		public Color GetColor(string n) { return colors.TryGetValue(n, out Color c) ? c : Color.white; }
		public void SetTextureOffset(string n, Vector2 v) { offsets[n] = v; }
		public Vector2 GetTextureOffset(string n) { return offsets.TryGetValue(n, out Vector2 v) ? v : Vector2.zero; }
		public void SetTextureScale(string n, Vector2 v) { scales[n] = v; }
		public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial = new Material();
		[NonSerialized] Material own;
		/// <summary>The renderer's own material, made from the shared one on first use.</summary>
		public Material material { get { return own ?? (own = new Material(sharedMaterial)); } set { own = value; } }
		public int sortingOrder;
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }
	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
		public bool flipX;
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class Animator : Behaviour
	{
		[NonSerialized] Dictionary<string, object> parameters = new Dictionary<string, object>();
		/// <summary>The state last played (the stand-in has no state machine) and when.</summary>
		public string state = "";
		public float normalizedTime;
		public void Play(string stateName) { if (stateName != state) Play(stateName, -1, 0); }
		public void Play(string stateName, int layer) { Play(stateName); }
		public void Play(string stateName, int layer, float normalizedTime)
		{
			state = stateName;
			this.normalizedTime = normalizedTime;
			Engine.log("animation " + gameObject.name + " " + stateName);
		}
		public void Stop() { state = ""; }
		public void SetTrigger(string n) { parameters[n] = true; }
		public void SetInteger(string n, int v) { parameters[n] = v; }
		public void SetBool(string n, bool v) { parameters[n] = v; }
		public bool GetBool(string n) { return parameters.TryGetValue(n, out object v) && v is bool b && b; }
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1, pitch = 1;
		public bool loop, playOnAwake = true;
		public bool isPlaying { get; private set; }
		public void Play()
		{
			isPlaying = true;
			Engine.log("sound played " + gameObject.name);
		}
		public void Stop()
		{
			if (isPlaying) Engine.log("sound stopped " + gameObject.name);
			isPlaying = false;
		}
	}

	public class ParticleSystem : Component
	{
		internal bool emitting = true;
		public EmissionModule emission { get { return new EmissionModule(this); } }
		public struct EmissionModule
		{
			ParticleSystem ps;
			internal EmissionModule(ParticleSystem ps) { this.ps = ps; }
			public bool enabled { get { return ps.emitting; } set { ps.emitting = value; } }
		}
	}

	public class Camera : Behaviour
	{
		internal static List<Camera> cams = new List<Camera>();
		public float fieldOfView = 60, orthographicSize = 5;
		public bool orthographic;
		public Camera() { cams.Add(this); }
		public static Camera main { get { return cams.FirstOrDefault(c => c && c.enabled && c.gameObject.activeInHierarchy && c.tag == "MainCamera"); } }
		public int pixelWidth { get { return Screen.width; } }
		public int pixelHeight { get { return Screen.height; } }
		public float aspect { get { return (float)pixelWidth / pixelHeight; } }
		float half { get { return orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }

		/// <summary>Viewport point: x, y in 0..1 across the view, z the depth along the camera's forward.</summary>
		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float s = orthographic ? half : half * l.z;
			if (s == 0) s = 1e-6f;
			return new Vector3(0.5f + l.x / (s * aspect) * 0.5f, 0.5f + l.y / s * 0.5f, l.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 v = WorldToViewportPoint(p);
			return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			float s = orthographic ? half : half * v.z;
			Vector3 l = new Vector3((v.x - 0.5f) * 2 * s * aspect, (v.y - 0.5f) * 2 * s, v.z);
			return transform.position + transform.rotation * l;
		}
		public Vector3 ScreenToWorldPoint(Vector3 p) { return ViewportToWorldPoint(new Vector3(p.x / pixelWidth, p.y / pixelHeight, p.z)); }
		public Ray ScreenPointToRay(Vector3 p)
		{
			if (orthographic) return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), transform.forward);
			Vector3 far = ScreenToWorldPoint(new Vector3(p.x, p.y, 1));
			return new Ray(transform.position, far - transform.position);
		}
	}

	public enum TextureFormat { ARGB32, RGBA32, RGB24 }
	public class Texture2D : Texture
	{
		byte[] pixels;
		/// <summary>
		/// The format and mipmap arguments are ignored here, and every texture holds four bytes a
		/// pixel; in Unity, RGB24 has no alpha.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			this.width = width; this.height = height;
			pixels = new byte[width * height * 4];
		}
		/// <summary>Reads the screen: the stand-in draws nothing, so the pixels are the blank (black) screen.</summary>
		public void ReadPixels(Rect source, int destX, int destY)
		{
			for (int y = 0; y < (int)source.height && destY + y < height; y++)
				for (int x = 0; x < (int)source.width && destX + x < width; x++)
				{
					int i = ((destY + y) * width + destX + x) * 4;
					pixels[i] = pixels[i + 1] = pixels[i + 2] = 0; pixels[i + 3] = 255;
				}
		}
		/// <summary>
		/// The body is empty in this stub, whereas in Unity Apply uploads the pixel changes to the
		/// GPU.
		/// </summary>
		public void Apply() { }
		/// <summary>Real PNG bytes of the texture (RGBA, 8 bits, no filtering).</summary>
		public byte[] EncodeToPNG()
		{
			var raw = new MemoryStream();
			for (int y = height - 1; y >= 0; y--)
			{
				raw.WriteByte(0);
				raw.Write(pixels, y * width * 4, width * 4);
			}
			var z = new MemoryStream();
			using (var zs = new ZLibStream(z, CompressionLevel.Optimal, true)) raw.WriteTo(zs);
			var png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			var ihdr = new byte[13];
			be(ihdr, 0, (uint)width); be(ihdr, 4, (uint)height);
			ihdr[8] = 8; ihdr[9] = 6;
			chunk(png, "IHDR", ihdr);
			chunk(png, "IDAT", z.ToArray());
			chunk(png, "IEND", new byte[0]);
			Engine.log("png encoded " + width + "x" + height + ", " + png.Length + " bytes");
			return png.ToArray();
		}
		static void be(byte[] b, int at, uint v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }
		static void chunk(Stream s, string type, byte[] data)
		{
			var head = new byte[8];
			be(head, 0, (uint)data.Length);
			for (int i = 0; i < 4; i++) head[4 + i] = (byte)type[i];
			s.Write(head);
			s.Write(data);
			uint crc = 0xffffffff;
			foreach (byte b in head.Skip(4).Concat(data))
			{
				crc ^= b;
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xedb88320 ^ (crc >> 1) : crc >> 1;
			}
			var tail = new byte[4];
			be(tail, 0, ~crc);
			s.Write(tail);
		}
	}
}

namespace UnityEngine.UI
{
	/// <summary>
	/// This class is empty in this stub, unlike Unity's UI Text, which has text, font and color.
	/// </summary>
	public class Text : Behaviour
	{
	}
	/// <summary>
	/// This class is empty in this stub, unlike Unity's UI Button, which has onClick.
	/// </summary>
	public class Button : Behaviour
	{
	}
}
