/*
 * Each physics step turns the object to face the object named Player(Clone), which is found once
 * in Start, and moves toward it at speed units per second.
 */
using UnityEngine;

namespace aswangapocalypse
{
	public class EnemyMovement : MonoBehaviour 
	{

		public GameObject target;
		public Transform targetPosition;
		public float speed;
		private Ship myShip;
		void Start () 
		{
			myShip = GetComponent<Ship>();
			myShip.Init ( transform );
			target = GameObject.Find( "Player(Clone)" );
		}

		void FixedUpdate()
		{
			transform.rotation = Quaternion.FromToRotation(transform.up, target.transform.position - transform.position) * transform.rotation;
			transform.position = Vector2.MoveTowards(transform.position, target.transform.position, speed * Time.deltaTime );
		}
	}

}
