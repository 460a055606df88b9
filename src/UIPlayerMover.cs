/*
 * Declares a player mover's two movement states: idle and moving.
 */
using UnityEngine;

public class UIPlayerMover : MonoBehaviour {

	public enum MOVE_STATE {
		IDLE,
		MOVING
	};
}
