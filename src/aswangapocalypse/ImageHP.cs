/*
 * Shows one spriteLife sprite on a renderer; SetPriteRenderer must be called before SetSprite, and
 * the index must be below GetSpriteCount.
 */
using UnityEngine;

namespace aswangapocalypse
{
	public class ImageHP : MonoBehaviour 
	{
		public Sprite[] spriteLife;

		private SpriteRenderer sp;

		public int GetSpriteCount()
		{
			return spriteLife.Length;
		}

		public void SetSprite( int index )
		{
			sp.sprite = spriteLife[index];
			
		}

		public void SetPriteRenderer( SpriteRenderer sp)
		{
			this.sp =sp;
		}
	}
}
