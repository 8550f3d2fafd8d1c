// Stand-in for the NGUI plug-in's sprite: it keeps its colour and sprite name; nothing is drawn.
using UnityEngine;

public class UISprite : MonoBehaviour
{
	public Color color = Color.white;
	public string spriteName = string.Empty;

	public void UpdateSprite(string inSpriteName)
	{
		spriteName = inSpriteName;
	}
}
