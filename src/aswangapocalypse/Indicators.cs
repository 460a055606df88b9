/*
 * Each frame, shifts a target's position by the camera's movement, aims a sprite indicator at it
 * and clamps it inside a boundary inset 32 from the screen edges. The sprite is hidden while the
 * target's own child sprite is on screen, and OnDieParent destroys the indicator.
 */
using UnityEngine;
using aswangapocalypse;

namespace aswangapocalypse{
	public class Indicators : MonoBehaviour {
		private float xMax;
		private float xMin;
		private float yMax;
		private float yMin;
		
		public Transform target;
		
		private Transform myTransform;
		public Transform player;
		
		private float offsetx;
		private float offsety;
		
		private Vector2 origPlayerPos;
		
		private UISprite sp;
		
		private Vector4 boundary;
		
		private Vector3 newPos;
		private Vector3 tempPos;
		
		void Awake () {
			sp = GetComponent<UISprite>();
			
			myTransform = transform;
			
			boundary = Utilities.GetBoundaryRectInsideScreen(32.0f);
			
			player = GameObject.Find("MonsterCam").GetComponent<Camera>().transform;
			
			origPlayerPos = Vector3.zero;
		}
		
		void Start () {
			myTransform.localScale = Vector3.one;
		}
		
		void Update () {
			if(target == null){return;}
			
			// origPlayerPos is zero, so the offset is the negated camera position: a camera at
			// (100, 50) and a target at (300, 0) give tempPos (200, -50).
			offsetx = origPlayerPos.x - player.localPosition.x;
			offsety = origPlayerPos.y - player.localPosition.y;

			Vector3 tempPos = target.localPosition;
			tempPos.x += offsetx;
			tempPos.y += offsety;

			if(target.GetComponentInChildren<SpriteRenderer>() != null &&
			   target.GetComponentInChildren<SpriteRenderer>().GetComponent<Renderer>().isVisible){

				sp.enabled = false;
				
			}else if(target.GetComponent<MonsterView>().enumState != AISTATE.DEAD){
				
				sp.enabled = true;
				
			}

			// This aims from the previous frame's position, because the move happens after the
			// rotation.
			myTransform.rotation = Quaternion.FromToRotation(myTransform.up, tempPos - 
			                                                 myTransform.position) * myTransform.rotation;
			
			myTransform.localPosition = tempPos;
			
			// boundary holds the X min and max in x and y, and the Y min and max in z and w.
			myTransform.localPosition = new Vector2(Mathf.Clamp (myTransform.localPosition.x, boundary.x, boundary.y), Mathf.Clamp (myTransform.localPosition.y, boundary.z, boundary.w));
			
		}
		
		public void OnDieParent(){
			Destroy(gameObject);
		}
	}
}
