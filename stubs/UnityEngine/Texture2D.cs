// Stand-in for UnityEngine.Texture2D: a blank picture; EncodeToPNG gives a real blank PNG of its size.
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public class Texture2D : Texture
	{
		static uint[] s_CrcTable;

		public Texture2D(int _width, int _height)
		{
			width = _width;
			height = _height;
		}

		public Texture2D(int _width, int _height, TextureFormat _format, bool _mipmap) : this(_width, _height)
		{
		}

		/// <summary>
		/// Unlike Unity, which copies pixels from the screen, this does nothing: the texture holds
		/// no pixels, and EncodeToPNG always encodes all-zero rows.
		/// </summary>
		public void ReadPixels(Rect source, int destX, int destY)
		{
		}

		public void Apply()
		{
		}

		public byte[] EncodeToPNG()
		{
			MemoryStream pixels = new MemoryStream();
			using (ZLibStream zlib = new ZLibStream(pixels, CompressionLevel.Fastest))
			{
				byte[] row = new byte[1 + width * 3];
				for (int y = 0; y < height; ++y)
					zlib.Write(row, 0, row.Length);
			}

			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			byte[] header = new byte[13];
			WriteUInt(header, 0, (uint)width);
			WriteUInt(header, 4, (uint)height);
			header[8] = 8;	// bit depth
			header[9] = 2;	// colour type RGB
			WriteChunk(png, "IHDR", header);
			WriteChunk(png, "IDAT", pixels.ToArray());
			WriteChunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void WriteChunk(Stream _stream, string _strType, byte[] _data)
		{
			byte[] chunk = new byte[12 + _data.Length];
			WriteUInt(chunk, 0, (uint)_data.Length);
			for (int i = 0; i < 4; ++i)
				chunk[4 + i] = (byte)_strType[i];
			_data.CopyTo(chunk, 8);
			WriteUInt(chunk, 8 + _data.Length, Crc32(chunk, 4, 4 + _data.Length));
			_stream.Write(chunk, 0, chunk.Length);
		}

		static void WriteUInt(byte[] _buf, int _iPos, uint _value)
		{
			_buf[_iPos] = (byte)(_value >> 24);
			_buf[_iPos + 1] = (byte)(_value >> 16);
			_buf[_iPos + 2] = (byte)(_value >> 8);
			_buf[_iPos + 3] = (byte)_value;
		}

		static uint Crc32(byte[] _buf, int _iStart, int _iCount)
		{
			if (s_CrcTable == null)
			{
				s_CrcTable = new uint[256];
				for (uint n = 0; n < 256; ++n)
				{
					uint c = n;
					for (int k = 0; k < 8; ++k)
						c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
					s_CrcTable[n] = c;
				}
			}
			uint crc = 0xFFFFFFFF;
			for (int i = _iStart; i < _iStart + _iCount; ++i)
				crc = s_CrcTable[(crc ^ _buf[i]) & 0xFF] ^ (crc >> 8);
			return crc ^ 0xFFFFFFFF;
		}
	}
}
