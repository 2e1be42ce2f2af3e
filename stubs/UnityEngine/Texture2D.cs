// Stand-in for Unity's textures: a texture knows its size (read from a PNG's header) and keeps RGB pixels; it writes a real PNG. Nothing is drawn.
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public enum TextureFormat
	{
		RGB24,
		RGBA32,
	}

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		private Color[] mPixels;

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
			mPixels = new Color[width * height];
		}

		public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height)
		{
		}

		/// <summary>Takes the size of a PNG (from its IHDR chunk); false when the bytes are not a PNG.</summary>
		public bool LoadImage(byte[] data)
		{
			if (data == null || data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G')
			{
				return false;
			}
			width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
			height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
			mPixels = new Color[width * height];
			return true;
		}

		public void SetPixel(int x, int y, Color color)
		{
			mPixels[y * width + x] = color;
		}

		/// <summary>Reads the screen: with nothing rendered, it is black.</summary>
		public void ReadPixels(Rect source, int destX, int destY)
		{
			for (int i = 0; i < mPixels.Length; i++)
			{
				mPixels[i] = Color.black;
			}
		}

		public void Apply()
		{
		}

		/// <summary>An 8-bit RGB PNG of the pixels, top row first.</summary>
		public byte[] EncodeToPNG()
		{
			MemoryStream raw = new MemoryStream();
			using (ZLibStream z = new ZLibStream(raw, CompressionLevel.Optimal, true))
			{
				for (int y = height - 1; y >= 0; y--)
				{
					z.WriteByte(0);
					for (int x = 0; x < width; x++)
					{
						Color c = mPixels[y * width + x];
						z.Write(new[] { (byte)(c.r * 255), (byte)(c.g * 255), (byte)(c.b * 255) });
					}
				}
			}
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			Chunk(png, "IHDR", new byte[] { (byte)(width >> 24), (byte)(width >> 16), (byte)(width >> 8), (byte)width, (byte)(height >> 24), (byte)(height >> 16), (byte)(height >> 8), (byte)height, 8, 2, 0, 0, 0 });
			Chunk(png, "IDAT", raw.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		private static void Chunk(Stream png, string type, byte[] data)
		{
			byte[] head = { (byte)(data.Length >> 24), (byte)(data.Length >> 16), (byte)(data.Length >> 8), (byte)data.Length, (byte)type[0], (byte)type[1], (byte)type[2], (byte)type[3] };
			png.Write(head);
			png.Write(data);
			uint crc = 0xFFFFFFFF;
			for (int i = 4; i < head.Length + data.Length; i++)
			{
				crc ^= i < head.Length ? head[i] : data[i - head.Length];
				for (int k = 0; k < 8; k++)
				{
					crc = (crc >> 1) ^ (0xEDB88320 & (0 - (crc & 1)));
				}
			}
			crc = ~crc;
			png.Write(new[] { (byte)(crc >> 24), (byte)(crc >> 16), (byte)(crc >> 8), (byte)crc });
		}
	}
}
