// Stand-in for the Unity engine (UnityEngine): renderers, materials, text, lines and the camera.
// Nothing is drawn; the values that are set are kept.
using System;
using System.Linq;

namespace UnityEngine
{
	public class Material : Object
	{
		public Color color = Color.white;

		public Material() {}

		public Material(Material inSource) { color = inSource.color; name = inSource.name; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;
		bool mOwnMaterial;

		/// <summary>Gives this renderer its own copy of its material on first use.</summary>
		public Material material
		{
			get
			{
				if (!mOwnMaterial)
				{
					sharedMaterial = sharedMaterial == null ? new Material() : new Material(sharedMaterial);
					mOwnMaterial = true;
				}
				return sharedMaterial;
			}
			set { sharedMaterial = value; mOwnMaterial = true; }
		}
	}

	public class MeshRenderer : Renderer {}

	public class LineRenderer : Renderer
	{
		[SerializeField] Vector3[] mPositions = new Vector3[2];

		public void SetPosition(int inIndex, Vector3 inPosition) { mPositions[inIndex] = inPosition; }

		public Vector3 GetPosition(int inIndex) { return mPositions[inIndex]; }
	}

	public class TextMesh : Component
	{
		public string text = string.Empty;
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public enum TextureFormat { ARGB32 = 5 }

	/// <summary>A picture; nothing is drawn into it, so it stays blank.</summary>
	public class Texture2D : Texture
	{
		public Texture2D(int inWidth, int inHeight, TextureFormat inFormat, bool inMipmap) { width = inWidth; height = inHeight; }

		public void ReadPixels(Rect inSource, int inDestX, int inDestY) {}

		public void Apply() {}
	}

	public class RenderTexture : Texture
	{
		public RenderTexture(int inWidth, int inHeight, int inDepth) { width = inWidth; height = inHeight; }
	}

	public static class LayerMask
	{
		static readonly string[] sLayers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Avatar" };

		public static int NameToLayer(string inLayerName) { return Array.IndexOf(sLayers, inLayerName); }
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public RenderTexture targetTexture;

		/// <summary>Draws nothing: rendering is not part of this stand-in.</summary>
		public void Render() {}

		public static Camera main
		{
			get
			{
				return EngineHost.sObjects.Where(o => o.pLive && o.activeInHierarchy && o.tag == "MainCamera")
					.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
			}
		}

		/// <summary>A perspective ray from the camera through a screen point (origin at the bottom left).</summary>
		public Ray ScreenPointToRay(Vector3 inPosition)
		{
			float tan = (float)Math.Tan(fieldOfView * Math.PI / 360), aspect = (float)Screen.width / Screen.height;
			Vector3 local = new Vector3((inPosition.x / Screen.width * 2 - 1) * tan * aspect, (inPosition.y / Screen.height * 2 - 1) * tan, 1);
			return new Ray(transform.position, transform.rotation * local);
		}
	}

	public static class Gizmos
	{
		public static Color color;

		public static void DrawWireCube(Vector3 inCenter, Vector3 inSize) {}
	}
}
