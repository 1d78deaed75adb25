// Replacement for the third-party JPGEncoder script, written from its caller, which polls isDone
// over several frames: it encodes on a thread (isDone turns true once the bytes are ready),
// handing the texture's pixels to SkiaSharp for a JPEG at the given quality.
using System.Runtime.InteropServices;
using System.Threading;
using SkiaSharp;
using UnityEngine;

public class JPGEncoder
{
	byte[] bytes;
	volatile bool done;

	public bool isDone { get { return done; } }

	public JPGEncoder(Texture2D texture, float quality)
	{
		Color[] pixels = texture.GetPixels();
		int width = texture.width, height = texture.height;
		new Thread(() =>
		{
			bytes = Encode(pixels, width, height, (int)quality);
			done = true;
		}) { IsBackground = true }.Start();
	}

	static byte[] Encode(Color[] pixels, int width, int height, int quality)
	{
		var rgba = new byte[width * height * 4];
		// Texture rows run bottom-up, image rows top-down.
		for (int y = 0; y < height; y++)
			for (int x = 0; x < width; x++)
			{
				Color c = pixels[(height - 1 - y) * width + x];
				int i = (y * width + x) * 4;
				rgba[i] = Byte(c.r);
				rgba[i + 1] = Byte(c.g);
				rgba[i + 2] = Byte(c.b);
				rgba[i + 3] = 255;
			}
		using (var bitmap = new SKBitmap(width, height, SKColorType.Rgba8888, SKAlphaType.Opaque))
		{
			Marshal.Copy(rgba, 0, bitmap.GetPixels(), rgba.Length);
			using (SKData data = bitmap.Encode(SKEncodedImageFormat.Jpeg, quality))
				return data.ToArray();
		}
	}

	static byte Byte(float value) { return (byte)Mathf.Clamp(Mathf.FloorToInt(value * 255f + 0.5f), 0, 255); }

	public byte[] GetBytes() { return bytes; }
}
