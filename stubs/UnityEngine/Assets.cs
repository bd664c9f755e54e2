// Stand-in for the Unity engine's assets: Texture/Texture2D (a real pixel buffer, nothing drawn), Sprite, TextAsset,
// and ResourceRequest (a type only).
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public enum TextureFormat { RGBA32 = 4 }
	public enum FilterMode { Point, Bilinear, Trilinear }

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
		public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
	}

	public class Texture2D : Texture
	{
		Color[] pixels;

		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
		{
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}

		public Color[] GetPixels() { return (Color[])pixels.Clone(); }

		public void SetPixels(Color[] colors)
		{
			if (colors.Length != pixels.Length) throw new ArgumentException("SetPixels: the array must hold width * height colors");
			colors.CopyTo(pixels, 0);
		}

		/// <summary>
		/// Does nothing in this stub, unlike Unity, where Apply uploads the changed pixels to the
		/// GPU.
		/// </summary>
		public void Apply() { }
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }

		/// <summary>
		/// This stub ignores rect and pivot, unlike Unity, which uses them for the sprite's area
		/// and origin.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return new Sprite { texture = texture };
		}
	}

	public class TextAsset : Object
	{
		readonly byte[] data;

		public TextAsset(string text) { data = Encoding.UTF8.GetBytes(text); }
		public TextAsset(byte[] bytes) { data = (byte[])bytes.Clone(); }

		public string text { get { return new StreamReader(new MemoryStream(data), Encoding.UTF8).ReadToEnd(); } }
		public byte[] bytes { get { return (byte[])data.Clone(); } }
	}

	public class ResourceRequest { }
}
