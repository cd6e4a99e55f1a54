// Stand-in for UnityEngine's Texture, Texture2D and Sprite: sizes and pixels kept in memory; nothing is drawn.
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public enum TextureFormat { RGBA32 = 4, ARGB32 = 5 }

	public class Texture : Object
	{
		protected int mWidth, mHeight;
		public int width => mWidth;
		public int height => mHeight;
	}

	/// <summary>Pixels in memory. ReadPixels copies the screen, which this engine never draws, so it reads clear (0,0,0,0) pixels.</summary>
	public class Texture2D : Texture
	{
		public TextureFormat format = TextureFormat.RGBA32;
		private Color32[] mPixels = new Color32[0];

		public Texture2D() { }

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

		public Texture2D(int width, int height, TextureFormat format, bool mipChain)
		{
			mWidth = Math.Max(width, 0);
			mHeight = Math.Max(height, 0);
			this.format = format;
			mPixels = new Color32[mWidth * mHeight];
		}

		private void SetPixel(int x, int y, Color color)
		{
			if (x >= 0 && y >= 0 && x < mWidth && y < mHeight) mPixels[y * mWidth + x] = color;
		}

		/// <summary>Copies the screen area source into this texture at (destX, destY); the undrawn screen is clear.</summary>
		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps = true)
		{
			int w = (int)source.width, h = (int)source.height;
			for (int y = 0; y < h; y++)
				for (int x = 0; x < w; x++)
					SetPixel(destX + x, destY + y, new Color(0, 0, 0, 0));
		}

		public void Apply(bool updateMipmaps = true, bool makeNoLongerReadable = false) { }

		/// <summary>The pixels as a PNG file (8-bit RGBA, rows top first).</summary>
		public byte[] EncodeToPNG()
		{
			var raw = new MemoryStream();
			for (int y = mHeight - 1; y >= 0; y--)
			{
				raw.WriteByte(0);
				for (int x = 0; x < mWidth; x++)
				{
					Color32 c = mPixels[y * mWidth + x];
					raw.WriteByte(c.r); raw.WriteByte(c.g); raw.WriteByte(c.b); raw.WriteByte(c.a);
				}
			}
			var z = new MemoryStream();
			using (var zs = new ZLibStream(z, CompressionLevel.Optimal, true)) raw.WriteTo(zs);

			var png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			var ihdr = new byte[13];
			WriteBE(ihdr, 0, (uint)mWidth); WriteBE(ihdr, 4, (uint)mHeight);
			ihdr[8] = 8; ihdr[9] = 6;
			Chunk(png, "IHDR", ihdr);
			Chunk(png, "IDAT", z.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		/// <summary>No JPEG encoder here: gives the same image as EncodeToPNG (a PNG file).</summary>
		public byte[] EncodeToJPG(int quality = 75) => EncodeToPNG();

		private static void WriteBE(byte[] b, int at, uint v)
		{
			b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v;
		}

		private static void Chunk(Stream s, string type, byte[] data)
		{
			var head = new byte[8];
			WriteBE(head, 0, (uint)data.Length);
			for (int i = 0; i < 4; i++) head[4 + i] = (byte)type[i];
			s.Write(head, 0, 8);
			s.Write(data, 0, data.Length);
			uint crc = 0xFFFFFFFF;
			for (int i = 4; i < 8; i++) crc = Crc(crc, head[i]);
			foreach (byte d in data) crc = Crc(crc, d);
			var tail = new byte[4];
			WriteBE(tail, 0, crc ^ 0xFFFFFFFF);
			s.Write(tail, 0, 4);
		}

		private static uint Crc(uint crc, byte b)
		{
			crc ^= b;
			for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			return crc;
		}
	}

	public class Sprite : Object { }
}
