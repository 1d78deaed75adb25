// Replacement for the third-party JPGEncoder script, written from its caller: it hands the
// texture's pixels to SkiaSharp for a JPEG at the given quality.
using SkiaSharp;
using UnityEngine;

public class JPGEncoder
{
	readonly byte[] bytes;

	public bool isDone { get; private set; }

	public JPGEncoder(Texture2D texture, float quality)
	{
		Color[] pixels = texture.GetPixels();
		using (var bitmap = new SKBitmap(texture.width, texture.height, SKColorType.Rgba8888, SKAlphaType.Opaque))
		{
			// Texture rows run bottom-up, image rows top-down.
			for (int y = 0; y < texture.height; y++)
				for (int x = 0; x < texture.width; x++)
				{
					Color c = pixels[(texture.height - 1 - y) * texture.width + x];
					bitmap.SetPixel(x, y, new SKColor(Byte(c.r), Byte(c.g), Byte(c.b)));
				}
			using (SKData data = bitmap.Encode(SKEncodedImageFormat.Jpeg, (int)quality))
				bytes = data.ToArray();
		}
		isDone = true;
	}

	static byte Byte(float value) { return (byte)Mathf.Clamp(Mathf.FloorToInt(value * 255f + 0.5f), 0, 255); }

	public byte[] GetBytes() { return bytes; }
}
