/*
 * Keeps a picture as one int per pixel in row-major order (index y*width+x); it can be copied with
 * nearest-neighbour scaling, filled with one colour, or encoded. compress builds the whole file in
 * memory through encodeJpeg. encodeJpeg derives a quantization table from the quality, builds
 * Huffman lookups from the count and value tables and writes the header segments. It then splits
 * each 8x8 block into three colour planes, transforms and quantizes each plane with forwardDct,
 * and writes the coefficients through BitWriter. One quantization table and one pair of Huffman
 * tables serve all three planes.
 */
using System;
using System.IO;
using com.selriro.brarivan.j2pcl.io;

namespace android.graphics
{
	/*
	 A plain in-memory picture: one ARGB value a pixel, no renderer.
	 compress writes it as a baseline JPEG (YCbCr, no subsampling, the standard tables of ITU T.81 Annex K);
	 the other formats are not written (compress answers false).
	 */
	public class Bitmap
	{
		public enum CompressFormat
		{
			JPEG, PNG, WEBP
		}

		public enum Config
		{
			ALPHA_8, RGB_565, ARGB_4444, ARGB_8888
		}

		private readonly int width;
		private readonly int height;
		private readonly Config config;
		/// <summary>
		/// Packed as 0xAARRGGBB; the encoder reads only the red, green and blue bytes, and the
		/// Config value does not change this layout.
		/// </summary>
		private int[] pixels;

		private Bitmap(int width, int height, Config config)
		{
			this.width = width;
			this.height = height;
			this.config = config;
			this.pixels = new int[width * height];
		}

		public static Bitmap createBitmap(int width, int height, Config config)
		{
			return new Bitmap(width, height, config);
		}

		public static Bitmap createScaledBitmap(Bitmap src, int dstWidth, int dstHeight, bool filter)
		{
			Bitmap b = new Bitmap(dstWidth, dstHeight, src.config);
			for (int y = 0; y < dstHeight; y++)
			{
				for (int x = 0; x < dstWidth; x++)
				{
					// Each target pixel takes the source pixel at the proportional position, with
					// no filtering whatever filter says; the long multiply keeps y*src.height from
					// overflowing int. Example: with source width 4 and target width 2, x=1 reads
					// source column 1*4/2=2.
					b.pixels[y * dstWidth + x] = src.pixels[(int)((long)y * src.height / dstHeight) * src.width + (int)((long)x * src.width / dstWidth)];
				}
			}
			return b;
		}

		internal void fill(int argb)
		{
			for (int i = 0; i < pixels.Length; i++)
			{
				pixels[i] = argb;
			}
		}

		public virtual bool compress(CompressFormat format, int quality, OutputStream stream)
		{
			if (format != CompressFormat.JPEG)
			{
				return false;
			}
			// Quality is clamped to 1..100, so the scale formula in encodeJpeg never divides by
			// zero.
			byte[] jpeg = encodeJpeg(Math.Max(1, Math.Min(100, quality)));
			// The CLR lets a byte[] be viewed as sbyte[] through object, so the bytes are passed
			// on without copying.
			stream.write((sbyte[])(object)jpeg, 0, jpeg.Length);
			return true;
		}

		public virtual void recycle()
		{
			pixels = null;
		}

		#region ### JPEG ###
		private static readonly int[] ZIGZAG = {
			0, 1, 8, 16, 9, 2, 3, 10, 17, 24, 32, 25, 18, 11, 4, 5, 12, 19, 26, 33, 40, 48, 41, 34, 27, 20, 13, 6, 7, 14, 21, 28,
			35, 42, 49, 56, 57, 50, 43, 36, 29, 22, 15, 23, 30, 37, 44, 51, 58, 59, 52, 45, 38, 31, 39, 46, 53, 60, 61, 54, 47, 55, 62, 63 };

		private static readonly int[] LUMINANCE_QUANT = {
			16, 11, 10, 16, 24, 40, 51, 61, 12, 12, 14, 19, 26, 58, 60, 55, 14, 13, 16, 24, 40, 57, 69, 56, 14, 17, 22, 29, 51, 87, 80, 62,
			18, 22, 37, 56, 68, 109, 103, 77, 24, 35, 55, 64, 81, 104, 113, 92, 49, 64, 78, 87, 103, 121, 120, 101, 72, 92, 95, 98, 112, 100, 103, 99 };

		private static readonly byte[] DC_BITS = { 0, 1, 5, 1, 1, 1, 1, 1, 1, 0, 0, 0, 0, 0, 0, 0 };
		private static readonly byte[] DC_VALS = { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11 };
		private static readonly byte[] AC_BITS = { 0, 2, 1, 3, 3, 2, 4, 3, 5, 5, 4, 4, 0, 0, 1, 0x7d };
		private static readonly byte[] AC_VALS = {
			0x01, 0x02, 0x03, 0x00, 0x04, 0x11, 0x05, 0x12, 0x21, 0x31, 0x41, 0x06, 0x13, 0x51, 0x61, 0x07,
			0x22, 0x71, 0x14, 0x32, 0x81, 0x91, 0xa1, 0x08, 0x23, 0x42, 0xb1, 0xc1, 0x15, 0x52, 0xd1, 0xf0,
			0x24, 0x33, 0x62, 0x72, 0x82, 0x09, 0x0a, 0x16, 0x17, 0x18, 0x19, 0x1a, 0x25, 0x26, 0x27, 0x28,
			0x29, 0x2a, 0x34, 0x35, 0x36, 0x37, 0x38, 0x39, 0x3a, 0x43, 0x44, 0x45, 0x46, 0x47, 0x48, 0x49,
			0x4a, 0x53, 0x54, 0x55, 0x56, 0x57, 0x58, 0x59, 0x5a, 0x63, 0x64, 0x65, 0x66, 0x67, 0x68, 0x69,
			0x6a, 0x73, 0x74, 0x75, 0x76, 0x77, 0x78, 0x79, 0x7a, 0x83, 0x84, 0x85, 0x86, 0x87, 0x88, 0x89,
			0x8a, 0x92, 0x93, 0x94, 0x95, 0x96, 0x97, 0x98, 0x99, 0x9a, 0xa2, 0xa3, 0xa4, 0xa5, 0xa6, 0xa7,
			0xa8, 0xa9, 0xaa, 0xb2, 0xb3, 0xb4, 0xb5, 0xb6, 0xb7, 0xb8, 0xb9, 0xba, 0xc2, 0xc3, 0xc4, 0xc5,
			0xc6, 0xc7, 0xc8, 0xc9, 0xca, 0xd2, 0xd3, 0xd4, 0xd5, 0xd6, 0xd7, 0xd8, 0xd9, 0xda, 0xe1, 0xe2,
			0xe3, 0xe4, 0xe5, 0xe6, 0xe7, 0xe8, 0xe9, 0xea, 0xf1, 0xf2, 0xf3, 0xf4, 0xf5, 0xf6, 0xf7, 0xf8,
			0xf9, 0xfa };

		private byte[] encodeJpeg(int quality)
		{
			// Quality maps to a percentage of the base table. 75 gives scale 50, so the first
			// entry 16 becomes (16*50+50)/100=8; 25 gives scale 200 and 32; 100 gives scale 0, and
			// every entry is clamped up to 1.
			int scale = quality < 50 ? 5000 / quality : 200 - 2 * quality;
			int[] quant = new int[64];
			for (int i = 0; i < 64; i++)
			{
				quant[i] = Math.Max(1, Math.Min(255, (LUMINANCE_QUANT[i] * scale + 50) / 100));
			}
			// Indexed by symbol value, so a symbol's code and length are looked up directly; 256
			// entries cover every byte symbol.
			int[] dcCode = new int[256], dcSize = new int[256], acCode = new int[256], acSize = new int[256];
			huffmanCodes(DC_BITS, DC_VALS, dcCode, dcSize);
			huffmanCodes(AC_BITS, AC_VALS, acCode, acSize);

			MemoryStream o = new MemoryStream();
			o.Write(new byte[] { 0xFF, 0xD8, 0xFF, 0xE0, 0, 16, (byte)'J', (byte)'F', (byte)'I', (byte)'F', 0, 1, 1, 0, 0, 1, 0, 1, 0, 0 });
			o.Write(new byte[] { 0xFF, 0xDB, 0, 67, 0 });
			for (int k = 0; k < 64; k++)
			{
				// The table stays in natural row order for forwardDct but is stored in the header
				// in zigzag order, the order in which the coefficients are later emitted.
				o.WriteByte((byte)quant[ZIGZAG[k]]);
			}
			o.Write(new byte[] { 0xFF, 0xC0, 0, 17, 8, (byte)(height >> 8), (byte)height, (byte)(width >> 8), (byte)width, 3, 1, 0x11, 0, 2, 0x11, 0, 3, 0x11, 0 });
			// The segment length counts its own two bytes, then for each of the two tables one
			// byte naming it, sixteen counts and its values: 12 for the first, 162 for the second.
			o.Write(new byte[] { 0xFF, 0xC4, 0, 2 + 1 + 16 + 12 + 1 + 16 + 162, 0x00 });
			o.Write(DC_BITS);
			o.Write(DC_VALS);
			o.WriteByte(0x10);
			o.Write(AC_BITS);
			o.Write(AC_VALS);
			o.Write(new byte[] { 0xFF, 0xDA, 0, 12, 3, 1, 0, 2, 0, 3, 0, 0, 63, 0 });

			BitWriter bits = new BitWriter(o);
			int[] prevDc = new int[3];
			double[][] block = { new double[64], new double[64], new double[64] };
			// Blocks run left to right, top to bottom; the Math.Min below repeats the last row and
			// column, so a picture whose sides are not multiples of 8 still fills whole blocks.
			for (int by = 0; by < height; by += 8)
			{
				for (int bx = 0; bx < width; bx += 8)
				{
					for (int y = 0; y < 8; y++)
					{
						for (int x = 0; x < 8; x++)
						{
							int p = pixels[Math.Min(by + y, height - 1) * width + Math.Min(bx + x, width - 1)];
							int r = (p >> 16) & 0xFF, g = (p >> 8) & 0xFF, b = p & 0xFF;
							// Luminance is shifted down by 128 so all three planes are centred on
							// zero before the transform; the two chroma formulas already give
							// values around zero.
							block[0][y * 8 + x] = 0.299 * r + 0.587 * g + 0.114 * b - 128;
							block[1][y * 8 + x] = -0.168736 * r - 0.331264 * g + 0.5 * b;
							block[2][y * 8 + x] = 0.5 * r - 0.418688 * g - 0.081312 * b;
						}
					}
					for (int c = 0; c < 3; c++)
					{
						int[] coef = forwardDct(block[c], quant);
						// The DC coefficient is coded as the difference from the previous block of
						// the same plane, starting from 0 for the first block.
						int diff = coef[0] - prevDc[c];
						prevDc[c] = coef[0];
						int s = bitLength(diff);
						bits.write(dcCode[s], dcSize[s]);
						// Negative values are written as value plus 2^s minus one in s bits: diff
						// -3 has s=2 and is written as 0 (bits 00), while 3 is written as 11.
						bits.write(diff < 0 ? diff + (1 << s) - 1 : diff, s);
						int run = 0;
						for (int k = 1; k < 64; k++)
						{
							int v = coef[ZIGZAG[k]];
							if (v == 0)
							{
								run++;
								continue;
							}
							// The run field of a symbol holds only 0 to 15, so longer zero runs
							// are emitted as one 16-zero symbol (0xF0) per sixteen zeros. Example:
							// a run of 20 gives one 0xF0 and then a symbol with run 4.
							while (run > 15)
							{
								bits.write(acCode[0xF0], acSize[0xF0]);
								run -= 16;
							}
							s = bitLength(v);
							// The symbol packs the zero run into the high four bits and the
							// value's bit length into the low four.
							bits.write(acCode[(run << 4) | s], acSize[(run << 4) | s]);
							bits.write(v < 0 ? v + (1 << s) - 1 : v, s);
							run = 0;
						}
						// Trailing zeros are covered by a single end-of-block symbol (0x00), which
						// is left out when the last coefficient is nonzero.
						if (run > 0)
						{
							bits.write(acCode[0x00], acSize[0x00]);
						}
					}
				}
			}
			bits.flush();
			o.Write(new byte[] { 0xFF, 0xD9 });
			return o.ToArray();
		}

		private static void huffmanCodes(byte[] bitCounts, byte[] vals, int[] codes, int[] sizes)
		{
			// Codes of one length are consecutive, and the next length starts from the following
			// code shifted left. Counts 0, 1 and 2 for lengths 1, 2 and 3 give the first value 00
			// and the next two 010 and 011.
			int code = 0, k = 0;
			for (int len = 1; len <= 16; len++)
			{
				for (int i = 0; i < bitCounts[len - 1]; i++)
				{
					codes[vals[k]] = code++;
					sizes[vals[k]] = len;
					k++;
				}
				code <<= 1;
			}
		}

		private static int[] forwardDct(double[] f, int[] quant)
		{
			int[] result = new int[64];
			for (int v = 0; v < 8; v++)
			{
				for (int u = 0; u < 8; u++)
				{
					double sum = 0;
					for (int y = 0; y < 8; y++)
					{
						for (int x = 0; x < 8; x++)
						{
							// Direct evaluation of the 8x8 two-dimensional DCT, 64 terms per
							// coefficient, with u as the horizontal and v as the vertical
							// frequency.
							sum += f[y * 8 + x] * Math.Cos((2 * x + 1) * u * Math.PI / 16) * Math.Cos((2 * y + 1) * v * Math.PI / 16);
						}
					}
					double cu = u == 0 ? 1 / Math.Sqrt(2) : 1, cv = v == 0 ? 1 / Math.Sqrt(2) : 1;
					// Scaled by 1/4 and by 1/sqrt(2) for each zero frequency, then divided by the
					// quantizer at the same natural index and rounded.
					result[v * 8 + u] = (int)Math.Round(0.25 * cu * cv * sum / quant[v * 8 + u]);
				}
			}
			return result;
		}

		private static int bitLength(int v)
		{
			// Counts the bits of the magnitude: 0 gives 0, 1 gives 1, and both 5 and -5 give 3.
			v = Math.Abs(v);
			int n = 0;
			while (v > 0)
			{
				n++;
				v >>= 1;
			}
			return n;
		}

		private sealed class BitWriter
		{
			private readonly Stream o;
			private int buffer = 0;
			private int count = 0;

			public BitWriter(Stream o)
			{
				this.o = o;
			}

			public void write(int value, int size)
			{
				for (int i = size - 1; i >= 0; i--)
				{
					// Bits go out most significant first, filling each byte from the top.
					buffer = (buffer << 1) | ((value >> i) & 1);
					if (++count == 8)
					{
						o.WriteByte((byte)buffer);
						// A zero byte follows every 0xFF in the coded data, so it is not read as
						// the start of a marker.
						if (buffer == 0xFF)
						{
							o.WriteByte(0);
						}
						buffer = 0;
						count = 0;
					}
				}
			}

			public void flush()
			{
				// Pads the last partial byte with 1 bits; nothing is written when the bits already
				// end on a byte boundary.
				while (count != 0)
				{
					write(1, 1);
				}
			}
		}
		#endregion
	}
}
