/*
 * Mediator for a power-up's lifespan view: it passes the global update and save game-data signals
 * to the view so the power-up duration follows the admin-tool setting, and starts the view's
 * countdown through Init.
 */
using UnityEngine;
using UnityEngine.EventSystems;

using strange.extensions.mediation.impl;  
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.signal.impl;
using MOVE_STATE = UIPlayerMover.MOVE_STATE;


namespace aswangapocalypse
{
    public class PowerUpLifeSpanMediator : Mediator  
    {

        [Inject]
        public PowerUpLifeSpanView view { get; set; }

        [Inject]
        public OnPlaySFXSignal playSFX { get; set; }

        [Inject]
        public OnUpdateGameDataSignal onUpdateGameDataSignal { get; set; }

        [Inject]
        public OnSaveGameDataSignal onSaveGameDataSignal { get; set; }
        
        public override void OnRegister()  
        {
            onUpdateGameDataSignal.AddListener(OnUpdateGameData);
            onSaveGameDataSignal.AddListener(OnSaveGameData);
            // Init runs after the listeners are attached and reads the stored duration itself, so
            // the power-up starts with current data even if no update signal arrives.
            view.Init();
        }

        public override void OnRemove()
        {
            onUpdateGameDataSignal.RemoveListener(OnUpdateGameData);
            onSaveGameDataSignal.RemoveListener(OnSaveGameData);
        }

        private void OnUpdateGameData()
        {
            view.GetGameData();
        }

        private void OnSaveGameData()
        {
            view.SaveGameData();
        }
    }
}
