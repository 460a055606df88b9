/*
 * Routes the play-loop and stop-loop signals to LoopSFXView while it is registered. OnRegister
 * adds both listeners and sets the view's volume from the SFX setting. OnRemove removes both, so
 * signals raised later do not reach a removed view.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
namespace aswangapocalypse
{   
    public class LoopSFXMediator : Mediator {

        [Inject]
        public LoopSFXView view { get; set; }

        [Inject]
        public IGameSettings gameSettings { get; set; }

        [Inject]
        public OnPlayLoopSFXSignal playLoop { get; set; }

        [Inject]
        public OnStopLoopSFXSignal stopLoop { get; set; }

        public override void OnRegister()
        {
            playLoop.AddListener(OnPlayLoop);
            stopLoop.AddListener(OnStopLoop);
            view.Init(gameSettings.isSFXOn);
        }
        
        public override void OnRemove()
        {
            playLoop.RemoveListener(OnPlayLoop);
            stopLoop.RemoveListener(OnStopLoop);
        }

        private void OnPlayLoop(LOOP_SFX_TYPE lst)
        {
            view.PlayLoop(lst);
        }

        /// <summary>
        /// The view stops playback only if this type's clip is the one currently loaded.
        /// </summary>
        private void OnStopLoop(LOOP_SFX_TYPE lst)
        {
            view.StopLoop(lst);
        }
       
    }
}
