// Part of the plain stand-in for the Unity engine: textures, materials, shaders and meshes (they hold values; nothing is drawn).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
		internal int w, h;
		public virtual int width { get { return w; } set { w = value; } }
		public virtual int height { get { return h; } set { h = value; } }
	}

	public class Texture2D : Texture
	{
		Color[] pixels;
		byte[] encoded;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.ARGB32, true) { }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			w = width;
			h = height;
			this.format = format;
			pixels = new Color[Math.Max(0, width * height)];
		}

		public TextureFormat format { get; private set; }

		public Color GetPixel(int x, int y)
		{
			if (pixels.Length == 0) return Color.clear;
			x = Mathf.Clamp(x, 0, w - 1);
			y = Mathf.Clamp(y, 0, h - 1);
			return pixels[y * w + x];
		}
		public void SetPixel(int x, int y, Color color) { if (x >= 0 && y >= 0 && x < w && y < h) pixels[y * w + x] = color; }
		public void Apply() { }

		// keeps the bytes; a PNG's size is read from its header
		public bool LoadImage(byte[] data)
		{
			// Unity decodes PNG and JPG data into pixels. Here every pixel stays default(Color),
			// and data that is not a PNG returns false.
			encoded = data ?? new byte[0];
			if (encoded.Length >= 24 && encoded[0] == 0x89 && encoded[1] == (byte)'P')
			{
				w = encoded[16] << 24 | encoded[17] << 16 | encoded[18] << 8 | encoded[19];
				h = encoded[20] << 24 | encoded[21] << 16 | encoded[22] << 8 | encoded[23];
				if (w < 0 || h < 0 || (long)w * h > 1 << 24) w = h = 8;
				pixels = new Color[w * h];
				return true;
			}
			return false;
		}
	}

	public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7, DXT1 = 10, DXT5 = 12, RGBA4444 = 13, PVRTC_RGB2 = 30, PVRTC_RGBA2 = 31, PVRTC_RGB4 = 32, PVRTC_RGBA4 = 33, ETC_RGB4 = 34 }

	public sealed class Shader : Object
	{
		/// <summary>
		/// Any name, even an unknown one, gives a new Shader here, while Unity returns null for a
		/// shader it can't find.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		readonly Dictionary<string, object> props = new Dictionary<string, object>();

		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source)
		{
			shader = source.shader;
			props = new Dictionary<string, object>(source.props);
			name = source.name;
		}

		public Shader shader { get; set; }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public Vector2 mainTextureOffset { get { return Get("_MainTex_ST_offset", Vector2.zero); } set { props["_MainTex_ST_offset"] = value; } }

		T Get<T>(string key, T fallback) { return props.TryGetValue(key, out object v) && v is T t ? t : fallback; }
		public Color GetColor(string propertyName) { return Get(propertyName, Color.white); }
		public void SetColor(string propertyName, Color color) { props[propertyName] = color; }
		public Texture GetTexture(string propertyName) { return Get<Texture>(propertyName, null); }
		public void SetTexture(string propertyName, Texture texture) { props[propertyName] = texture; }
	}

	public sealed class Mesh : Object
	{
	}

	public sealed class AssetBundle : Object
	{
		/// <summary>
		/// Unlike Unity, this bundle gives null for every asset, and Unload does nothing.
		/// </summary>
		public Object mainAsset { get { return null; } }
		public Object Load(string name, Type type) { return null; }
		public void Unload(bool unloadAllLoadedObjects) { }
	}
}
