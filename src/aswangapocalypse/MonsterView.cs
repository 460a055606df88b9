/*
 * Per-monster behaviour: on Awake it counts itself, prepares its Ship, picks a starting AI state
 * and spawns an arrow indicator, and each frame it runs the current AI state. Contacts with player
 * shots, lasers, other monsters' balls or the explosion power-up lower life through HitMonster or
 * kill outright, and death goes through DestroyTrigger, which either counts the kill with an
 * animation or, for game over, just removes the object. Signals carry hits, sounds and kills to
 * MonsterMediator, and C# events tell the indicator and cactus listeners when the object is
 * destroyed.
 */
using UnityEngine;
using System.Collections;

using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace aswangapocalypse
{
    public class MonsterView : View
    {
        /// <summary>
        /// Rises in Awake and, in this class, falls only on a counting death; the game-over path
        /// leaves it unchanged.
        /// </summary>
        public static int count = 0;
        /// <summary>
        /// Shared by all monsters and indexed by (int)MONSTER_TYPE; it must be allocated with a
        /// slot for every type before the first counting death.
        /// </summary>
        public static int[] enemyKilled;
        public static bool setOnce;
        public AISTATE enumState;
        public IAIState aiState;


        public MONSTER_TYPE monsterType;
        public CACTUS_DIRECTION cactusDirection;

        public Vector3[] cactusSpawn;
        /// <summary>
        /// Used both as the score value dispatched on death and as the sprite index passed to
        /// Score.DisplayScore, so it must be a valid index into the score prefab's spriteSet.
        /// </summary>
        public int containScore;

        public AchievementType monsterAchievementType;

        private Ship myShip;
        private Transform myTransform;

        private float[] bounds;
        /// <summary>
        /// At or below zero, OnTriggerEnter2D ignores all further contacts.
        /// </summary>
        public int life;

        public GameObject score;
        public GameObject arrowIndicator;

        /// <summary>
        /// Vector3.zero means the prefab's scale is kept.
        /// </summary>
        public Vector3 scaleAdjustment = Vector3.zero;

        public bool isDead = false;

        public Animator animator;

        public delegate void OnHitMe(int life);
        public event OnHitMe onHitMe;

        public Signal<int> onHitSignal = new Signal<int>();
        public Signal<SFX_TYPE> onShootSignal = new Signal<SFX_TYPE>();
        public Signal<SFX_TYPE> onHitSFXSignal = new Signal<SFX_TYPE>();
        public Signal<bool> onKillMonster = new Signal<bool>();


        public delegate void OnDieMe();
        public event OnDieMe onDie;

        public delegate void OnDieCactus(CACTUS_DIRECTION cd , MonsterView mv);
        public event OnDieCactus onDieCactus;


        /// <summary>
        /// Needs a Ship and a PlayerBoundary on this object, a Player-tagged object for
        /// ChangeAIState and an object named UIIndicators(Clone) with a child; if any is missing
        /// this throws.
        /// </summary>
        private void Awake()
        {
            count ++;
            myTransform = transform;

            myShip = myTransform.GetComponent<Ship>();
            animator = GetComponentInChildren<Animator>();
            myShip.Init(myTransform);


            if (monsterType == MONSTER_TYPE.CACTUS)
            {
                ChangeAIState(new SetCactusSpawnPoint());
            }
            else
            {
                ChangeAIState(new SetPositionStateFacingPlayer());
            }

            DectivatePlayerBound();

            InstantiateArrowIndicator();
        }

        public AchievementType GetAchievementType()
        {
            return this.monsterAchievementType;
        }


        private void Start()
        {
            // base.Start registers the view with the StrangeIoC context, which is what attaches
            // MonsterMediator.
            base.Start();
            if (scaleAdjustment != Vector3.zero)
                this.transform.localScale = scaleAdjustment;
        }

        private void InstantiateArrowIndicator()
        {
            GameObject inst = Object.Instantiate(arrowIndicator);
            inst.transform.parent = UnityEngine.GameObject.Find("UIIndicators(Clone)").transform.GetChild(0).transform;
            inst.transform.position = this.transform.position;
            inst.GetComponent<Indicators>().target = this.transform;

            // OnDestroy raises onDie, so the indicator is told when this monster is gone.
            this.onDie += inst.GetComponent< Indicators>().OnDieParent;
            
        }

        private void Update()
        {
            aiState.ExecuteAI();
        }

        public Ship GetShipComponent()
        {
            return myShip;
        }

        /// <summary>
        /// A spike shot cannot hurt a cactus, a RICHARD ignores shots whose parent is itself,
        /// ordinary bullets are consumed while lasers pass through, and balls count only when they
        /// came from another monster.
        /// </summary>
        private void OnTriggerEnter2D(Collider2D col)
        {
            if (life <= 0)
                return;

            if (col.GetComponent<BulletView>() != null)
            {
                if (col.GetComponent<BulletView>().isSpike && monsterType == MONSTER_TYPE.CACTUS)
                    return;

                if (col.GetComponent<BulletView>().parent != null && col.GetComponent<BulletView>().parent.gameObject == this.gameObject
                     && monsterType == MONSTER_TYPE.RICHARD)
                    return;

                if (!col.GetComponent<BulletView>().isLaser)
                {
                    col.GetComponent<BulletView>().KillMe();
                    this.HitMonster();
                }
                else
                {
                    this.HitMonster();
                }
            }
            else if (col.GetComponent<LaserCollider>() != null)
            {
                    this.HitMonster();
            }
            else if (col.GetComponent<BallsCollider>() != null 
                    && col.GetComponent<BallsCollider>().monsterParent != this)
            {
                Destroy(col.GetComponent<BallsCollider>().gameObject);
                this.HitMonster();
            }
            else if (col.GetComponent<CircleColliderForExplosionPowerUp>() != null)
            {
                // The explosion power-up kills outright without going through HitMonster, but only
                // if the monster's sprite is visible to a camera or the blast covers the whole
                // stage.
                if ((GetComponentInChildren<SpriteRenderer>() != null && GetComponentInChildren<SpriteRenderer>().GetComponent<Renderer>().isVisible) 
                    || CircleColliderForExplosionPowerUp.isWholeStage)
                {
                    onHitSignal.Dispatch(containScore);

                    InstantiateScore();
                    this.DestroyTrigger();
                }
            }

        }


        public void HitMonster(bool isDead = false)
        {
            // Passing true kills in one call; otherwise, e.g., life 3 drops to 2, onHitMe reports
            // 2, and the isHit animation and HIT_ENEMY sound play.
            if (isDead)
            {
                life = 0;
            }
            else
            {
                life--;
            }
            // onHitMe hears the new life before any death handling, including values of 0 or
            // below.
            if (onHitMe != null)
                onHitMe(life);

                if (life <= 0)
                {
                    onHitSignal.Dispatch(containScore);

                    InstantiateScore();
                    this.DestroyTrigger();
                }
                else
                {
                    animator.SetBool("isHit", true);
                    onHitSFXSignal.Dispatch(SFX_TYPE.HIT_ENEMY);
                }
            
        }

        /// <summary>
        /// dontCount true is the game-over path: no kill is counted, the death animation is
        /// skipped, and the object is removed after 2 seconds instead of 1. A monster already dying
        /// is left to its death.
        /// </summary>
        public void DestroyTrigger(bool dontCount = false)
        {
            if (isDead)
                return;
            if (dontCount == false)
            {

                // Counts the kill by type and marks the monster dead; with life at 0 and its
                // colliders off, no further contacts are handled during the death animation.
                enemyKilled[(int)monsterType] ++;
                isDead = true;
                count--;
                life = 0;
                enumState = AISTATE.DEAD;

                if (this.GetComponent<BoxCollider2D>() != null)
                    this.GetComponent<BoxCollider2D>().enabled = false;

                if (this.GetComponent<CircleCollider2D>() != null)
                    this.GetComponent<CircleCollider2D>().enabled = false;


                animator.SetTrigger("death");
                // !dontCount is always true on this branch, so onKillMonster reports a valid kill.
                StartCoroutine(DelayedDestroy(!dontCount));
            }
            else
            {
                StartCoroutine(DelayedDestroyNoEffects());
            }
        }

        IEnumerator DelayedDestroyNoEffects()
        {
            yield return new WaitForSeconds(2f);
            Destroy(gameObject);
        }
        public void InstantiateScore()
        {
            GameObject inst = UnityEngine.Object.Instantiate(score);
            inst.transform.parent = this.transform.parent;
            inst.transform.position = transform.position;
            inst.transform.localScale = Vector3.one * 50;
            inst.GetComponent<Score>().DisplayScore(containScore);
        }

        public int GetLife()
        {
            return life;
        }

        IEnumerator DelayedDestroy(bool isNeedCountig)
        {
            // Swaps to DeadState first, so Update runs that state for the final second, and the
            // mediator hears the kill before the object is removed.
            ChangeAIState(new DeadState());
            
            onKillMonster.Dispatch(isNeedCountig);

            yield return new WaitForSeconds(1f);
            Destroy(gameObject);
        }

        /// <summary>
        /// Each state change looks up the Player-tagged object again and hands the state this
        /// monster's transform and the player's.
        /// </summary>
        public void ChangeAIState(IAIState newState)
        {
            aiState = newState;
            aiState.OnEnterAI(myTransform, GameObject.FindGameObjectWithTag("Player").transform);
        }

        public void ActivatePlayerBound()
        {
            GetComponent<PlayerBoundary>().Activate();
        }

        public void DectivatePlayerBound()
        {
            GetComponent<PlayerBoundary>().Deactivate();
        }

        public void ShootBullet()
        {
            // Only starts the attack animation; it is refused while the animator's object is
            // active and isHit is set, or while isAttacking is already set.
            if ((animator.gameObject.activeSelf && animator.GetBool("isHit")) || animator.GetBool("isAttacking"))
                return;

            animator.SetBool("isAttacking" , true);
        }

        public void ShootSFX()
        {
            // MonsterMediator relays this to the SFX signal.
            onShootSignal.Dispatch(SFX_TYPE.SHOOT);
        }
        void OnDestroy()
        {
            // Marks the monster dead even on the game-over path, then raises onDie if subscribed
            // and, for a cactus only, onDieCactus with its direction, before base.OnDestroy.
            isDead = true;
            if (onDie != null)
                onDie();

            if (monsterType == MONSTER_TYPE.CACTUS && onDieCactus != null)
                onDieCactus (cactusDirection , this);

           base.OnDestroy();
        }
    }
}
