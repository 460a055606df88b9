using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
namespace aswangapocalypse
{
    public class DestroyWhenGameEndsMediator : Mediator {

        [Inject]
        public DestroyWhenGameEndsView view { get; set; }
        
        [Inject]
        public OnFinalGameOverSignal gameOverSignal { get; set; }

        public override void OnRegister()
        {            
            gameOverSignal.AddListener(OnGameOver);
        }

        public override void OnRemove()
        {            
            gameOverSignal.RemoveListener(OnGameOver);
        }

        /// <summary>
        /// Receives the final game over signal but does nothing with it.
        /// </summary>
        private void OnGameOver()
        {
        }
    }
}
