using UnityEngine;

namespace aswangapocalypse
{
	/// <summary>
	/// Keeps its object on the player, so a pickup spawned from the inventory is collected at once.
	/// </summary>
	public class ForceFollowPlayerForCollision : MonoBehaviour
	{
		void Update()
		{
			GameObject player = GameObject.Find("Player(Clone)");
			if (player != null)
				transform.position = player.transform.position;
		}
	}
}
