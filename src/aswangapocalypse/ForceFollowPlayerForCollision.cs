using UnityEngine;

namespace aswangapocalypse
{
	/// <summary>
	/// Brings a pickup spawned from the inventory up to the player from one pickup height below, a
	/// short step a frame, so the first of the player's colliders to reach it collects it (the box,
	/// or in super mode the wider circle), as a pickup met on the field is. Laid over the player at
	/// once, it would meet both colliders in one frame and be collected twice.
	/// </summary>
	public class ForceFollowPlayerForCollision : MonoBehaviour
	{
		// A world step (18 px under the round) shorter than the gap between how far below the player
		// its two colliders reach (31 px in super mode), so they meet the pickup in different frames.
		const float step = 0.05f;

		Transform player;

		void Awake()
		{
			player = GameObject.FindGameObjectWithTag("Player").transform;
			transform.position = player.position + Vector3.down * GetComponent<BoxCollider2D>().size.y * transform.lossyScale.y;
		}

		void Update()
		{
			transform.position = Vector3.MoveTowards(transform.position, player.position, step);
		}
	}
}
