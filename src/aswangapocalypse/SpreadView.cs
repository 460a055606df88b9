/*
 * A spread shot whose child BulletViews are aimed at the player on Init; each child reports its
 * death here, and the spread object is destroyed after the third report. Init also tags each child
 * with the firing monster and plays the shoot sound.
 */
using UnityEngine;
using System.Collections;

using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;


namespace aswangapocalypse
{
    public class SpreadView : View
    {
        private GameObject player;
        public float speed;
        public float rotateSpeed;
        private Transform myTransform;
        private SpriteRenderer sp;
        private Ship myShip;
        private BoxCollider2D myCollider;

        public Sprite[] bulletSprites;
        private Vector3 targetPos;
        public GameObject leftOfSpread;
        public GameObject rightOfSpread;

        private BulletView[] bullets;
        private int bulletDied;

        public MonsterView monsterParent;

        public Signal<SFX_TYPE> onShootSignal = new Signal<SFX_TYPE>();

        internal void Init() 
        {
            myTransform = this.transform;
            // The player object must exist, as its position is read without a null check.
            player = GameObject.Find("Player(Clone)"); 

            targetPos = player.transform.position;
            // targetPos holds the offset to the player scaled by 100, not added back to this
            // position; e.g. spread at (1,1) and player at (3,2) give (200,100), and the rotation
            // aims along targetPos minus this position.
            targetPos.x = (targetPos.x - myTransform.position.x) * 100;
            targetPos.y = (targetPos.y - myTransform.position.y) * 100;
            myTransform.rotation = Quaternion.FromToRotation(myTransform.up, targetPos - myTransform.position);           

            ChildBulletMonitor();

            onShootSignal.Dispatch(SFX_TYPE.SHOOT);
        }

        private void ChildBulletMonitor()
        {
            // Only active BulletViews on this object or its children are found, since the default
            // GetComponentsInChildren skips inactive ones.
            bullets = this.GetComponentsInChildren<BulletView>();

            for (int i = 0; i < bullets.Length ; i ++)
            {
                bullets[i].onDie += new BulletView.OnBulletEvent(OnDestroyAllBullet);
                // MonsterView compares this parent against itself so a RICHARD is not hit by its
                // own bullets.
                bullets[i].parent = monsterParent;
            }
        }

        private void OnDestroyAllBullet()
        {
            bulletDied ++;
            if (bulletDied >= 3)
            {
                Destroy(this.gameObject);
            }
        }

        void _FixedUpdate()
        {
            Vector2 position = Vector3.zero;

            if (leftOfSpread != null)
            {
                
                position = leftOfSpread.transform.localPosition;

                // Sets the left piece's target speed·deltaTime·60 to the left while capping the
                // step at speed·deltaTime·speedFactor; e.g. speed 2 and deltaTime 0.02 give a
                // target 2.4 away and a step of at most 0.04·speedFactor. The right piece mirrors
                // this.
                position.x = position.x - speed * Time.deltaTime * 60 * 1;
                leftOfSpread.transform.localPosition = Vector2.MoveTowards(leftOfSpread.transform.localPosition, position , speed * Time.deltaTime * Utilities.speedFactor );
            }

            if (rightOfSpread != null)
            {
                position = rightOfSpread.transform.localPosition;

                position.x = position.x + speed * Time.deltaTime * 60 * 1;
                rightOfSpread.transform.localPosition = Vector2.MoveTowards(rightOfSpread.transform.localPosition, position, speed * Time.deltaTime * Utilities.speedFactor);
            }

            myTransform.position = Vector2.MoveTowards(myTransform.position, targetPos, speed * Time.deltaTime * Utilities.speedFactor);

        }

        IEnumerator EnableCollider()
        {
            yield return new WaitForSeconds(1f);
        }


        private void SetBullet1()
        {
        }

        private void SetBullet2()
        {
        }
    }
}
