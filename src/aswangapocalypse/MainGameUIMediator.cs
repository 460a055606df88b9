/*
 * Mediator that connects MainGameUIView to the game's signals. When registered, it subscribes the
 * view's coin signal and every injected signal. Admin-tool spawns, data load and save, and pause
 * are forwarded to view methods. Game over, final game over and the continue prompt all hide the
 * joystick and pause input, and resurrecting unpauses it. OnRemove detaches the same handlers so
 * none of them fire after the view is gone.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.context.impl;
using strange.extensions.signal.impl;
using strange.extensions.command.impl;
using DorvaRo.CommandLINE;

namespace aswangapocalypse
{
    public class MainGameUIMediator : Mediator
    {

        [Inject]
        public MainGameUIView view { get; set; }

        [Inject]
        public OnInstantiateCoinSignal instantiateCoinSignal { get; set; }

        [Inject]
        public OnUpdateGameDataSignal onUpdateGameDataSignal { get; set; }


        [Inject]
        public OnSaveGameDataSignal onSaveGameDataSignal { get; set; }

        [Inject]
        public OnSpawnEnemyFromAdminToolSignal onSpawnEnemyFromAdminToolSignal { get; set; }

        [Inject]
        public OnSpawnPowerUpFromAdminToolSignal onSpawnPowerUpFromAdminToolSignal { get; set; }

        [Inject]
        public OnSpawnHPPowerUpFromAdminToolSignal onSpawnHPPowerUpFromAdminToolSignal { get; set; }

        [Inject]
        public OnSpawnCoinFromAdminToolSignal onSpawnCoinFromAdminToolSignal { get; set; }

        [Inject]
        public OnPauseSignal pauseSignal { get; set; }

		[Inject]
		public OnGameOverSignal gameOverSignal { get; set; }

		[Inject]
		public OnFinalGameOverSignal finalGameOverSignal {get;set;}

		[Inject]
		public OnRessurectSignal ressurect { get; set; }

		[Inject]
		public OnShowContinuePageSignal showContinue { get; set; }

        /// <summary>
        /// Listeners are attached before view.Init because Init starts the spawn coroutines. A
        /// coroutine runs up to its first yield inside StartCoroutine, so a coin dispatched during
        /// Init is still heard.
        /// </summary>
        public override void OnRegister()
        {
            view.instantiateCoin.AddListener(InstantiateCoin);
            onUpdateGameDataSignal.AddListener(OnUpdateGameData);
            onSaveGameDataSignal.AddListener(OnSaveGameData);
            onSpawnEnemyFromAdminToolSignal.AddListener(SpawnEnemyFromAdminTool);
            onSpawnPowerUpFromAdminToolSignal.AddListener(SpawnPowerUpFromAdminTool);
            onSpawnHPPowerUpFromAdminToolSignal.AddListener(SpawnHPPowerUpFromAdminTool);
            onSpawnCoinFromAdminToolSignal.AddListener(SpawnCoinFromAdminTool);
            pauseSignal.AddListener(OnPause);
            gameOverSignal.AddListener(OnGameOver);
            finalGameOverSignal.AddListener(OnFinalGameOver);
            ressurect.AddListener(OnContinueGame);
            showContinue.AddListener(OnShowContinueMessage);
            view.Init();
        }

        /// <summary>
        /// This must list every listener that OnRegister adds. A missing line would leave the
        /// mediator subscribed to signals that outlive the view.
        /// </summary>
        public override void OnRemove()
        {
            view.instantiateCoin.RemoveListener(InstantiateCoin);
            onUpdateGameDataSignal.RemoveListener(OnUpdateGameData);
            onSaveGameDataSignal.RemoveListener(OnSaveGameData);
            onSpawnEnemyFromAdminToolSignal.RemoveListener(SpawnEnemyFromAdminTool);
            onSpawnPowerUpFromAdminToolSignal.RemoveListener(SpawnPowerUpFromAdminTool);
            onSpawnHPPowerUpFromAdminToolSignal.RemoveListener(SpawnHPPowerUpFromAdminTool);
            onSpawnCoinFromAdminToolSignal.RemoveListener(SpawnCoinFromAdminTool);
            pauseSignal.RemoveListener(OnPause);
            gameOverSignal.RemoveListener(OnGameOver);
            finalGameOverSignal.RemoveListener(OnFinalGameOver);
            ressurect.RemoveListener(OnContinueGame);
            showContinue.RemoveListener(OnShowContinueMessage);
        }

        void OnUpdateGameData()
        {
            view.GetGameData();
        }

        void OnSaveGameData()
        {
            view.SaveGameData();
        }

        /// <summary>
        /// The view only picks a position; the coin itself is created by whatever handles
        /// OnInstantiateCoinSignal.
        /// </summary>
        void InstantiateCoin(Vector3 pos)
        {
            instantiateCoinSignal.Dispatch(pos);
        }

        /// <summary>
        /// The admin tool's index goes straight into the view's monsterGO array and is not
        /// range-checked here.
        /// </summary>
        void SpawnEnemyFromAdminTool(int index)
        {
            view.SpawnMonster(index);
        }

        void SpawnPowerUpFromAdminTool(int index)
        {
            view.SpawnPowerUp(index);
        }

        void SpawnHPPowerUpFromAdminTool()
        {
            view.SpawnHpPowerUp();
        }

        void SpawnCoinFromAdminTool()
        {
            view.SpawnCoin();
        }

        void OnPause(bool onPaused)
        {
            view.OnPause(onPaused);
        }

		/// <summary>
		/// The coin count carried by the signal is not used; only the joystick and pause state
		/// change.
		/// </summary>
		void OnGameOver(int coinCount)
		{
            view.HideJoystck();
            view.OnPause(true);
		}

		void OnFinalGameOver()
		{
            view.HideJoystck();
            view.OnPause(true);
		}

        void OnShowContinueMessage()
        {
            view.HideJoystck();
            view.OnPause(true);
        }
        /// <summary>
        /// Resuming does not depend on whether the continue came from an ad.
        /// </summary>
        void OnContinueGame(bool isFromAds)
        {
            view.OnPause(false);
        }
    }
}
