/*
 * StrangeIoC mediator for a coin view: it forwards the global update and save game-data signals to
 * the view, and turns the view's pickup signal into a coin-count broadcast plus a pickup sound.
 * Each listener added in OnRegister has a matching removal in OnRemove.
 */
using UnityEngine;
using UnityEngine.EventSystems;

using strange.extensions.mediation.impl;  
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.signal.impl;
using MOVE_STATE = UIPlayerMover.MOVE_STATE;


namespace aswangapocalypse
{
    public class CoinMediator : Mediator 
    {
        [Inject]
        public CoinView view { get; set; }

        [Inject]
        public OnGetCoinSignal onGetCoin { get; set; }

        [Inject]
        public OnPlaySFXSignal sfxSignal { get; set; }

        [Inject]
        public OnUpdateGameDataSignal onUpdateGameDataSignal { get; set; }

        [Inject]
        public OnSaveGameDataSignal onSaveGameDataSignal { get; set; }

        [Inject]
        public IPlayer player { get; set; }

        public override void OnRegister()  
        {
            onUpdateGameDataSignal.AddListener(OnUpdateGameData);
            onSaveGameDataSignal.AddListener(OnSaveGameData);
            view.onGetCoin.AddListener(OnGetCoin);
            // Listeners are attached before Init, so the view is fully wired when it starts with
            // the injected player.
            view.Init(player);
        }

        public override void OnRemove()
        {
            onUpdateGameDataSignal.RemoveListener(OnUpdateGameData);
            onSaveGameDataSignal.RemoveListener(OnSaveGameData);
            view.onGetCoin.RemoveListener(OnGetCoin);
        }

        private void HitPlayer()
        {
            Destroy(this.gameObject);
        }

        private void OnUpdateGameData()
        {
            view.GetGameData();
        }

        private void OnSaveGameData()
        {
            view.SaveGameData();
        }

        private void OnGetCoin()
        {
            // Broadcasts the player's coin total as an int, then requests the GET_COIN sound.
            onGetCoin.Dispatch((int)player.coins);
            sfxSignal.Dispatch(SFX_TYPE.GET_COIN);
        }

    }
}
