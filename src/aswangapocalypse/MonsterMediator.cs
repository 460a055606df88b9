/*
 * Connects one monster view to the game's signals: kills from the view grant achievements, spawn a
 * coin and trigger the explosion effect; hits relay a value onward; shot and hit sounds go to the
 * SFX signal. The explosion power-up kills the monster through the view's counting death path,
 * while either game-over signal removes it without counting. Every listener added in OnRegister is
 * removed in OnRemove so a destroyed monster stops reacting.
 */
using UnityEngine;
using UnityEngine.EventSystems;

using strange.extensions.mediation.impl;  
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.signal.impl;
using MOVE_STATE = UIPlayerMover.MOVE_STATE;



namespace aswangapocalypse
{
    public class MonsterMediator : Mediator  
    {

        [Inject]
        public MonsterView view { get; set; }

        [Inject]
        public OnHitMonsterSignal hitMonster { get; set; }

        [Inject]
        public OnHitExplosionSignal explosionSignal { get; set; }


        [Inject]
        public OnPowerUpExplosionSignal onExplosionPowerUp { get; set; }
        
        [Inject]
        public OnInstantiateCoinSignal instantiateCoinSignal { get; set; }

        [Inject]
        public OnPlaySFXSignal plsySfx { get; set; }



        [Inject]
        public OnFinalGameOverSignal finalGameOverSignal { get; set; }

        [Inject]
        public OnGameOverSignal gameOverSignal { get; set; }


        [Inject]
        public IAchievementManager achievementManager { get; set; }

        
        public override void OnRegister()  
        {
            view.onKillMonster.AddListener(OnKillMe);
            view.onHitSignal.AddListener(HitMe);
            view.onShootSignal.AddListener(ShootBullet);
            view.onHitSFXSignal.AddListener(HitSFX);
            
            onExplosionPowerUp.AddListener(KillMeExplosionPowerUp);

            finalGameOverSignal.AddListener(OnFinalGameOver);

            gameOverSignal.AddListener(OnGameOver);
        }

        public override void OnRemove()
        {
            view.onKillMonster.RemoveListener(OnKillMe);
            view.onHitSignal.RemoveListener(HitMe);
            view.onShootSignal.RemoveListener(ShootBullet);
            view.onHitSFXSignal.RemoveListener(HitSFX);
            
            onExplosionPowerUp.RemoveListener(KillMeExplosionPowerUp);
            finalGameOverSignal.RemoveListener(OnFinalGameOver);
            gameOverSignal.RemoveListener(OnGameOver);
        }

        /// <summary>
        /// isValid comes from MonsterView.DelayedDestroy; only a valid kill counts toward
        /// WEED_WHACKER and the monster's own achievement and drops a coin, but the explosion sound
        /// and effect play either way.
        /// </summary>
        private void OnKillMe(bool isValid)
        {
            if (isValid)
            {
                achievementManager.UpdateAchievements(AchievementType.WEED_WHACKER, 1);

                achievementManager.UpdateAchievements(view.GetAchievementType(), 1);

                // Cactus coins are shifted by facing, in local units: right +10 on x, left -70 on
                // x, up -30 on y; any other monster or direction drops the coin at its own local
                // position.
                if (view.monsterType == MONSTER_TYPE.CACTUS &&
                view.cactusDirection == CACTUS_DIRECTION.RIGHT)
                {
                    instantiateCoinSignal.Dispatch(this.gameObject.transform.localPosition +
                        new Vector3(10, 0, 0));

                }
                else if (view.monsterType == MONSTER_TYPE.CACTUS &&
                view.cactusDirection == CACTUS_DIRECTION.LEFT)
                {
                    instantiateCoinSignal.Dispatch(this.gameObject.transform.localPosition -
                        new Vector3(70, 0, 0));
                }
                else if (view.monsterType == MONSTER_TYPE.CACTUS &&
                view.cactusDirection == CACTUS_DIRECTION.UP)
                {
                    instantiateCoinSignal.Dispatch(this.gameObject.transform.localPosition -
                        new Vector3(0, 30, 0));
                }
                else
                {
                    instantiateCoinSignal.Dispatch(this.gameObject.transform.localPosition);
                }
            }
           

            plsySfx.Dispatch(SFX_TYPE.EXPLODE);
            explosionSignal.Dispatch(this.gameObject);
        }

        private void KillMeExplosionPowerUp()
        {
            // Uses the counting death path, so the kill is tallied and onKillMonster fires, but
            // unlike a death through HitMonster no score popup is made.
            view.DestroyTrigger();
        }
        private void HitMe(int value)
        {
            // MonsterView dispatches onHitSignal with its containScore when it dies, so the value
            // relayed here is that score.
            hitMonster.Dispatch(value);
        }

        private void ShootBullet(SFX_TYPE sfx)
        {
            plsySfx.Dispatch(sfx);
        }


        private void HitSFX(SFX_TYPE sfx)
        {
            plsySfx.Dispatch(sfx);
        }

        private void OnFinalGameOver()
        {
            // Both game-over paths pass dontCount, so no kill count, achievement or coin results.
            view.DestroyTrigger(true);
        }

        private void OnGameOver(int coinCount)
        {
            view.DestroyTrigger(true);
        }
    }
}
