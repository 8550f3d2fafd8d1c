using UnityEngine;

/// <summary>
/// A camera that takes a picture of an object into its target texture.
/// </summary>
public class AvPictureCamera : KAMonoBase
{
	public int _PictureSize = 128;

	void Awake()
	{
		GetComponent<Camera>().targetTexture = new RenderTexture(_PictureSize, _PictureSize, 24);
	}

	public void OnTakePicture(GameObject inObject, bool inKeepActive)
	{
		GetComponent<Camera>().Render();
	}

	public void OnCopyRenderBuffer(Texture2D inTexture)
	{
		inTexture.ReadPixels(new Rect(0, 0, inTexture.width, inTexture.height), 0, 0);
		inTexture.Apply();
	}
}
