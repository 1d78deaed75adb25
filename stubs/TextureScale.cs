// Replacement for the third-party TextureScale script, written from its caller: resizes a
// texture's pixels in place with bilinear filtering.
using UnityEngine;

public static class TextureScale
{
	public static void Bilinear(Texture2D texture, int newWidth, int newHeight)
	{
		Color[] source = texture.GetPixels();
		int width = texture.width, height = texture.height;
		var result = new Color[newWidth * newHeight];
		float ratioX = newWidth > 1 ? (width - 1f) / (newWidth - 1f) : 0f;
		float ratioY = newHeight > 1 ? (height - 1f) / (newHeight - 1f) : 0f;
		for (int y = 0; y < newHeight; y++)
		{
			float fy = y * ratioY;
			int y0 = Mathf.FloorToInt(fy), y1 = System.Math.Min(y0 + 1, height - 1);
			for (int x = 0; x < newWidth; x++)
			{
				float fx = x * ratioX;
				int x0 = Mathf.FloorToInt(fx), x1 = System.Math.Min(x0 + 1, width - 1);
				Color top = Color.Lerp(source[y0 * width + x0], source[y0 * width + x1], fx - x0);
				Color bottom = Color.Lerp(source[y1 * width + x0], source[y1 * width + x1], fx - x0);
				result[y * newWidth + x] = Color.Lerp(top, bottom, fy - y0);
			}
		}
		texture.Resize(newWidth, newHeight);
		texture.SetPixels(result);
		texture.Apply();
	}
}
