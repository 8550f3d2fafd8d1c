// Stand-in for the NGUI plug-in's label: it keeps its text and colour; nothing is drawn.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = string.Empty;
	public Color color = Color.white;
}
