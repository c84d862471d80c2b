// Stand-in for the Unity engine: assets (audio, textures, materials, fonts, scriptable objects), kept as plain values; nothing is drawn or played.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		// Seconds of sound; a blank placeholder clip has none.
		internal float m_length;
	}

	public sealed class AudioSettings
	{
		/// <summary>
		/// Unity reads this from the audio system's sample clock, but here it is the unscaled game
		/// time.
		/// </summary>
		public static double dspTime { get { return Time.unscaledTime; } }
	}

	public class Texture : Object
	{
		internal int m_width;
		internal int m_height;

		public int width { get { return m_width; } }
		public int height { get { return m_height; } }
	}

	public enum TextureFormat
	{
		Alpha8 = 1,
		RGBA32 = 4
	}

	public sealed class Texture2D : Texture
	{
		private Color[] m_pixels;

		// A blank texture, for a placeholder.
		internal Texture2D() : this(0, 0)
		{
		}

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true)
		{
		}

		/// <summary>
		/// The format and mipChain arguments are ignored here, whereas Unity honours both.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
		{
			Resize(width, height);
		}

		private void Resize(int w, int h)
		{
			m_width = w;
			m_height = h;
			m_pixels = new Color[Math.Max(0, w * h)];
		}

		public Color GetPixel(int x, int y)
		{
			if (m_width == 0 || m_height == 0)
				return Color.clear;
			x = Mathf.Clamp(x, 0, m_width - 1);
			y = Mathf.Clamp(y, 0, m_height - 1);
			return m_pixels[y * m_width + x];
		}

		public void SetPixel(int x, int y, Color color)
		{
			if (x < 0 || y < 0 || x >= m_width || y >= m_height)
				return;
			m_pixels[y * m_width + x] = color;
		}

		public void SetPixels(Color[] colors)
		{
			Array.Copy(colors, m_pixels, Math.Min(colors.Length, m_pixels.Length));
		}

		/// <summary>
		/// This is empty here, whereas Unity uploads the changed pixels to the GPU in Apply.
		/// </summary>
		public void Apply()
		{
		}

		/// <summary>Reads the size of a PNG image (the pixels stay blank; nothing is decoded for drawing).</summary>
		public bool LoadImage(byte[] data)
		{
			// Unity also accepts JPG data and decodes the pixels, but here anything other than PNG
			// data gives false.
			if (data == null || data.Length < 24 || data[0] != 0x89 || data[1] != (byte)'P' || data[2] != (byte)'N' || data[3] != (byte)'G')
				return false;
			int w = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
			int h = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
			Resize(w, h);
			return true;
		}

		/// <summary>Places the textures in rows into this texture (resized to fit) and returns their rectangles in 0..1 units.</summary>
		public Rect[] PackTextures(Texture2D[] textures, int padding, int maximumAtlasSize)
		{
			int x = 0, y = 0, rowHeight = 0, atlasWidth = 0;
			int[] xs = new int[textures.Length], ys = new int[textures.Length];
			for (int i = 0; i < textures.Length; i++)
			{
				Texture2D t = textures[i];
				if (x > 0 && x + t.width > maximumAtlasSize)
				{
					x = 0;
					y += rowHeight + padding;
					rowHeight = 0;
				}
				xs[i] = x;
				ys[i] = y;
				x += t.width + padding;
				rowHeight = Math.Max(rowHeight, t.height);
				atlasWidth = Math.Max(atlasWidth, xs[i] + t.width);
			}
			int atlasHeight = y + rowHeight;
			Resize(Math.Max(1, atlasWidth), Math.Max(1, atlasHeight));
			Rect[] rects = new Rect[textures.Length];
			for (int i = 0; i < textures.Length; i++)
			{
				Texture2D t = textures[i];
				for (int py = 0; py < t.height; py++)
					for (int px = 0; px < t.width; px++)
						SetPixel(xs[i] + px, ys[i] + py, t.GetPixel(px, py));
				rects[i] = new Rect((float)xs[i] / m_width, (float)ys[i] / m_height, (float)t.width / m_width, (float)t.height / m_height);
			}
			return rects;
		}
	}

	public class Material : Object
	{
		private readonly Dictionary<string, Vector4> m_vectors = new Dictionary<string, Vector4>();
		private readonly Dictionary<string, Texture> m_textures = new Dictionary<string, Texture>();

		// A blank material, for a placeholder.
		internal Material()
		{
		}

		public Material(Shader shader)
		{
		}

		public Texture mainTexture
		{
			get { return GetTexture("_MainTex"); }
			set { SetTexture("_MainTex", value); }
		}

		public Texture GetTexture(string name)
		{
			Texture t;
			return m_textures.TryGetValue(name, out t) ? t : null;
		}

		public void SetTexture(string name, Texture value)
		{
			m_textures[name] = value;
		}

		public Material(Material source)
		{
			if (!ReferenceEquals(source, null))
			{
				name = source.name;
				foreach (KeyValuePair<string, Vector4> pair in source.m_vectors)
					m_vectors[pair.Key] = pair.Value;
				foreach (KeyValuePair<string, Texture> pair in source.m_textures)
					m_textures[pair.Key] = pair.Value;
			}
		}

		public Vector4 GetVector(string name)
		{
			Vector4 v;
			return m_vectors.TryGetValue(name, out v) ? v : Vector4.zero;
		}

		public void SetVector(string name, Vector4 vector)
		{
			m_vectors[name] = vector;
		}
	}

	public sealed class Shader : Object
	{
		/// <summary>
		/// Unity returns null for an unknown shader name, but this stub always makes a new Shader
		/// with that name.
		/// </summary>
		public static Shader Find(string name)
		{
			Shader shader = new Shader();
			shader.name = name;
			return shader;
		}
	}

	public sealed class Font : Object
	{
		public Material material { get; set; }
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject
		{
			return (T)CreateInstance(typeof(T));
		}

		public static ScriptableObject CreateInstance(Type type)
		{
			ScriptableObject instance = (ScriptableObject)Activator.CreateInstance(type, true);
			instance.name = "";
			return instance;
		}
	}
}
