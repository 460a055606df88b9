// Stand-in for Unity's rendering types (engine stand-in): nothing is drawn, and textures and property blocks
// hold nothing. The scene is seen through one orthographic camera of half-height 1, as NGUI's UIRoot sets it
// up: a pixel is 2/Screen.height world units. Renderer.isVisible tells whether the object is active and inside
// that view; Camera maps screen points to the world.
using System;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool isVisible
		{
			get
			{
				Vector3 p = transform.position;
				return gameObject.activeInHierarchy && Math.Abs(p.x) <= (float)Screen.width / Screen.height && Math.Abs(p.y) <= 1f;
			}
		}
	}

	public class SpriteRenderer : Renderer
	{
		[SerializeField] Sprite m_Sprite;
		[SerializeField] Color m_Color = Color.white;

		public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
		public Color color { get { return m_Color; } set { m_Color = value; } }

		public void SetPropertyBlock(MaterialPropertyBlock properties) { }
	}

	public class Camera : Behaviour
	{
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 c = transform.position;
			float unit = 2f / Screen.height;
			return new Vector3((position.x - Screen.width / 2f) * unit + c.x, (position.y - Screen.height / 2f) * unit + c.y, position.z);
		}
	}

	public class Sprite : Object { }

	public class Texture : Object { }

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { }
	}

	public sealed class MaterialPropertyBlock
	{
		public void AddTexture(string name, Texture value) { }
	}

	public struct Ray { }

	public struct RaycastHit { }
}
