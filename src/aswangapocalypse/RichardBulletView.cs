/*
 * A shot carrying two ball colliders: Init tags both balls with the firing monster, aims the shot
 * at the player and starts two coroutines, after which FixedUpdate moves it toward a far target.
 * The shot is destroyed after lifeSpan seconds, or as soon as both balls are gone.
 */
using UnityEngine;
using System.Collections;

using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;


namespace aswangapocalypse
{
    public class RichardBulletView : View
    {
        private GameObject player;
        public float speed;
        public float rotateSpeed;
        public float lifeSpan;
        private Transform myTransform;
        private SpriteRenderer sp;
        private Ship myShip;
        private BoxCollider2D myCollider;
        private Vector3 targetPos;
        public GameObject[] bullets;

        private int bulletCount = 2;

        public MonsterView monsterParent;

        public GameObject smokeEffects;

        public Signal<SFX_TYPE> onShootSignal = new Signal<SFX_TYPE>();

        internal void Init() 
        {
            myTransform = this.transform;


            player = GameObject.Find("Player(Clone)");

            // BallsCollider.monsterParent lets MonsterView skip balls fired by itself; bullets
            // needs at least two entries.
            bullets[0].GetComponent<BallsCollider>().monsterParent = monsterParent;
            bullets[1].GetComponent<BallsCollider>().monsterParent = monsterParent;

            StartCoroutine(DestroyAfterSeconds());
            StartCoroutine(MonitorStalk());

            Debug.Log(player);
            // Without a player, targetPos keeps its default of zero and the shot moves toward the
            // world origin without being rotated.
            if (player != null)
            {
                targetPos = player.transform.position;
                // The offset to the player is scaled by 100, which sets the target far beyond the
                // player so the shot keeps flying straight; e.g. a gap of (2,1) gives a target
                // (200,100) away from the shot.
                targetPos.x = myTransform.position.x + (targetPos.x - myTransform.position.x) * 100;
                targetPos.y = myTransform.position.y + (targetPos.y - myTransform.position.y) * 100;
                // FromToRotation turns the shot's up axis to point along its flight path.
                myTransform.rotation = Quaternion.FromToRotation(myTransform.up, targetPos - myTransform.position);
            }

            onShootSignal.Dispatch(SFX_TYPE.SHOOT);

        }

        public void InstantiateSmoke()
        {
        }

        void Start()
        {
            base.Start();
        }

        private void OnDie1()
        {
            ProcessBullet();
        }

        private void OnDie2()
        {
            ProcessBullet();
        }

        private void ProcessBullet()
        {
            // Starts at 2, one per ball, so the second report destroys the shot.
            bulletCount--;
            if (bulletCount <= 0)
            {
                Destroy(this.gameObject);
            }
        }

        void FixedUpdate()
        {
            // Inside FixedUpdate, Time.deltaTime returns the fixed timestep, so each physics tick
            // moves at most speed × fixed step × Utilities.speedFactor.
            myTransform.position = Vector2.MoveTowards(myTransform.position, targetPos, speed * Time.deltaTime * Utilities.speedFactor);
        }

        IEnumerator DestroyAfterSeconds()
        {
            yield return new WaitForSeconds(lifeSpan);
            Destroy(this.gameObject);
        }

        IEnumerator MonitorStalk()
        {
            while (this.gameObject.activeSelf)
            {
                // Destroyed balls compare equal to null in Unity, so this fires once both are
                // gone.
                if (bullets[0] == null && bullets[1] == null)
                {
                    Destroy(this.gameObject);
                }
                yield return 0;
            }                
        }

        void OnDestroy()
        {
            base.OnDestroy();
            InstantiateSmoke();
        }
    }
}
