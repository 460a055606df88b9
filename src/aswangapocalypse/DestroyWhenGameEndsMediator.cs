/*
 * Listens for the final game over signal through OnFinalGameOver while the mediator is registered.
 * OnRemove removes the listener, so the signal keeps no reference to a removed mediator.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
namespace aswangapocalypse
{
    public class DestroyWhenGameEndsMediator : Mediator {

        [Inject]
        public DestroyWhenGameEndsView view { get; set; }
        
        [Inject]
        public OnFinalGameOverSignal finalGameOverSignal { get; set; }

        public override void OnRegister()
        {            
            finalGameOverSignal.AddListener(OnFinalGameOver);
        }

        public override void OnRemove()
        {            
            finalGameOverSignal.RemoveListener(OnFinalGameOver);
        }

        private void OnFinalGameOver()
        {
        }
    }
}
