/*
 * On registration, starts the background music view with its volume taken from the music setting;
 * nothing is undone on removal.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
namespace aswangapocalypse
{   
    public class BGMMediator : Mediator {

        [Inject]
        public BGMPlayerView view { get; set; }

        [Inject]
        public IGameSettings gameSettings { get; set; }

        public override void OnRegister()
        {
            view.Init(gameSettings.isBGMOn);
        }
        
        public override void OnRemove()
        {
            
        }
       
    }
}
