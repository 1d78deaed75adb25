// Stand-in for the engine (UnityEngine): GUI, audio, animation, physics and rendering components,
// keeping what the scripts set and read. Nothing is drawn, heard or simulated beyond that.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class GUIElement : Behaviour { }

	public class GUIText : GUIElement
	{
		public string text = string.Empty;
		public Vector2 pixelOffset;
		public int fontSize;
		public Color color = Color.white;
	}

	public class GUITexture : GUIElement
	{
		public Texture texture;
		public Rect pixelInset;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);

		/// <summary>The screen rect is the transform's x/y as a fraction of the screen plus pixelInset.</summary>
		public bool HitTest(Vector3 screenPosition)
		{
			Vector3 p = transform.position;
			var rect = new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
			return rect.Contains(screenPosition);
		}
	}

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public class Font : Object { }

	[System.Serializable]
	public class GUIStyleState
	{
		public Color textColor = Color.black;
	}

	[System.Serializable]
	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
		public Font font;
		public int fontSize;
		public TextAnchor alignment;
		public static GUIStyle none { get { return new GUIStyle(); } }
	}

	public static class GUI
	{
		public static Matrix4x4 matrix = Matrix4x4.identity;

		public static void Label(Rect position, string text, GUIStyle style) { Host.labels.Add(text); }

		/// <summary>Returns the text with what the host typed since the last call, cut at maxLength.</summary>
		public static string TextArea(Rect position, string text, int maxLength, GUIStyle style)
		{
			var result = new System.Text.StringBuilder(text ?? string.Empty);
			while (Host.typed.Count > 0)
			{
				char c = Host.typed.Dequeue();
				if (c == '\b')
				{
					if (result.Length > 0) result.Length--;
				}
				else result.Append(c);
			}
			string s = result.ToString();
			return s.Length > maxLength ? s.Substring(0, maxLength) : s;
		}

		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect, GUIStyle horizontalScrollbar, GUIStyle verticalScrollbar)
		{
			return scrollPosition;
		}

		public static void EndScrollView() { }
	}

	public class Texture : Object
	{
		public virtual int width { get; protected set; }
		public virtual int height { get; protected set; }
	}

	public enum TextureFormat { RGB24, ARGB32 }

	public class Texture2D : Texture
	{
		Color[] pixels;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.ARGB32, false) { }

		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}

		/// <summary>There is no renderer: the frame read is blank (black).</summary>
		public void ReadPixels(Rect source, int destX, int destY)
		{
			for (int y = 0; y < (int)source.height && destY + y < height; y++)
				for (int x = 0; x < (int)source.width && destX + x < width; x++)
					pixels[(destY + y) * width + destX + x] = Color.black;
		}

		public void Apply() { }

		public Color[] GetPixels() { return (Color[])pixels.Clone(); }

		public void SetPixels(Color[] colors) { pixels = (Color[])colors.Clone(); }

		public bool Resize(int width, int height)
		{
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
			return true;
		}
	}

	public static class Resources
	{
		/// <summary>A texture named after the file when Resources/&lt;path&gt;.png is beside the build, else null.</summary>
		public static Object Load(string path)
		{
			string file = Path.Combine(System.AppContext.BaseDirectory, "Resources", path + ".png");
			if (!File.Exists(file)) return null;
			return new Texture2D(1, 1) { name = Path.GetFileNameWithoutExtension(file) };
		}
	}

	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		/// <summary>Off here unless the host sets it where the scene's source has it on.</summary>
		public bool playOnAwake;
		[System.NonSerialized] internal float playingUntil = -1f;

		/// <summary>The engine starts a play-on-awake source whenever it becomes active.</summary>
		void OnEnable()
		{
			if (playOnAwake) Play();
		}

		/// <summary>Playing from Play for the clip's length of game time (for ever when looping).</summary>
		public bool isPlaying
		{
			get { return clip != null && playingUntil >= 0f && (loop || Time.time < playingUntil); }
		}

		public void Play()
		{
			if (clip != null) playingUntil = Time.time + clip.length;
		}

		public void Stop() { playingUntil = -1f; }
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<int, object> parameters = new Dictionary<int, object>();
		public float speed = 1f;

		public static int StringToHash(string name)
		{
			int hash = 17;
			foreach (char c in name) hash = unchecked(hash * 31 + c);
			return hash;
		}

		public void SetBool(string name, bool value) { SetBool(StringToHash(name), value); }
		public void SetBool(int id, bool value) { parameters[id] = value; }
		public bool GetBool(string name) { return GetBool(StringToHash(name)); }
		public bool GetBool(int id) { return parameters.TryGetValue(id, out object v) && (bool)v; }
		public void SetFloat(string name, float value) { SetFloat(StringToHash(name), value); }
		public void SetFloat(int id, float value) { parameters[id] = value; }
		public float GetFloat(string name) { return GetFloat(StringToHash(name)); }
		public float GetFloat(int id) { return parameters.TryGetValue(id, out object v) ? (float)v : 0f; }

		/// <summary>A trigger reads as a set bool until the host's animation would consume it.</summary>
		public void SetTrigger(string name) { SetTrigger(StringToHash(name)); }
		public void SetTrigger(int id) { parameters[id] = true; }
	}

	public enum ForceMode { Force, Acceleration, Impulse }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public bool isKinematic;

		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }

		public void AddForce(Vector3 force, ForceMode mode)
		{
			switch (mode)
			{
				// A body's mass is 1, so a force and an acceleration act alike.
				case ForceMode.Force:
				case ForceMode.Acceleration: velocity += force * Time.deltaTime; break;
				case ForceMode.Impulse: velocity += force; break;
			}
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		public Vector3 center;
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		public Vector3 center;
	}

	public struct ContactPoint
	{
		public Collider otherCollider { get; set; }
	}

	/// <summary>A contact as the host sends it: the other collider at each contact point.</summary>
	public class Collision
	{
		public ContactPoint[] contacts;

		public Collision(Collider other)
		{
			contacts = new[] { new ContactPoint { otherCollider = other } };
		}
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public Material() { }

		public Material(Material source)
		{
			name = source.name;
			color = source.color;
			foreach (KeyValuePair<string, object> pair in source.values) values[pair.Key] = pair.Value;
		}

		public void SetColor(string propertyName, Color value) { values[propertyName] = value; }
		public void SetFloat(string propertyName, float value) { values[propertyName] = value; }
		public void SetTextureScale(string propertyName, Vector2 value) { values[propertyName + "Scale"] = value; }
		public void SetTextureOffset(string propertyName, Vector2 value) { values[propertyName + "Offset"] = value; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial = new Material();
		[System.NonSerialized] bool ownMaterial;

		/// <summary>The renderer's own copy of its material, made on first use.</summary>
		public Material material
		{
			get
			{
				if (!ownMaterial)
				{
					sharedMaterial = new Material(sharedMaterial);
					ownMaterial = true;
				}
				return sharedMaterial;
			}
			set
			{
				sharedMaterial = value;
				ownMaterial = true;
			}
		}
	}

	public class Light : Behaviour
	{
		public float intensity = 1f;
		public float range = 10f;
		public Color color = Color.white;
	}
}
