/*
 * Mediator for a RICHARD shot: it starts the view and turns the view's shoot signal into an SFX
 * request.
 */
using UnityEngine;
using UnityEngine.EventSystems;

using strange.extensions.mediation.impl;  
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.signal.impl;
using MOVE_STATE = UIPlayerMover.MOVE_STATE;

namespace aswangapocalypse
{
    public class RichardBulletMediator : Mediator  
    {
        [Inject]
        public RichardBulletView view { get; set; }

        [Inject]
        public OnHitPlayerSignal playerHit { get; set; }
        
        [Inject]
        public OnPowerUpExplosionSignal onExplosionPowerUp { get; set; }

        [Inject]
        public OnPlaySFXSignal playSFX { get; set; }

        public override void OnRegister()  
        {
            // The listener must be attached before Init, because Init dispatches the SHOOT sound
            // synchronously at its end.
            view.onShootSignal.AddListener(OnShoot);
            view.Init();
        }

        public override void OnRemove()
        {
            view.onShootSignal.RemoveListener(OnShoot);
        }

        private void HitPlayer()
        {
            Destroy(this.gameObject);
        }

        private void OnShoot(SFX_TYPE st)
        {
            playSFX.Dispatch(st);
        }


    }
}
