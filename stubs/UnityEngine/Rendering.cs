// Stand-in for Unity's rendering types (engine stand-in): nothing is drawn. The scene is seen through one
// orthographic camera of half-height 1, as NGUI's UIRoot sets it up: a pixel is 2/Screen.height world units.
// Renderer.isVisible tells whether the object is active and inside that view; Camera maps screen points to
// the world.
using System;

namespace UnityEngine
{
	public class Renderer : Component
	{
		[SerializeField] bool m_Enabled = true;

		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }

		public bool isVisible
		{
			get
			{
				Vector3 p = transform.position;
				return m_Enabled && gameObject.activeInHierarchy && Math.Abs(p.x) <= (float)Screen.width / Screen.height && Math.Abs(p.y) <= 1f;
			}
		}
	}

	public class SpriteRenderer : Renderer
	{
		[SerializeField] Sprite m_Sprite;
		[SerializeField] Color m_Color = Color.white;
		MaterialPropertyBlock block;

		public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
		public Color color { get { return m_Color; } set { m_Color = value; } }

		public void SetPropertyBlock(MaterialPropertyBlock properties) { block = properties; }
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

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public sealed class MaterialPropertyBlock
	{
		readonly System.Collections.Generic.Dictionary<string, Texture> textures = new System.Collections.Generic.Dictionary<string, Texture>();

		public void AddTexture(string name, Texture value) { textures[name] = value; }
	}

	public struct Ray { }

	public struct RaycastHit { }
}
