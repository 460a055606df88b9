/*
 * Relays the admin tool view's UI events to application-wide signals, so the view never holds
 * those signals itself. OnRegister subscribes one handler per view event and then initializes the
 * view, and OnRemove unsubscribes the same handlers. Each handler forwards to one injected signal.
 * The set and save handlers instead fire two signals in turn, and the enemy and power-up spawn
 * handlers pass their int index through.
 */
using strange.extensions.mediation.impl;

namespace aswangapocalypse
{
	public class AdminToolMediator : Mediator {

		[Inject] public AdminToolView view {get;set;}
        [Inject] public OnUpdateGameDataSignal updateGamePlayData { get; set; }       
        [Inject] public OnSaveGameDataSignal saveGamePlayData { get; set; }
        [Inject] public OnUseGyroSignal onUseGyroSignal { get; set; }
        [Inject] public OnUseJoystickSignal onUseJoystickSignal { get; set; }
        [Inject] public OnHideAdminToolSignal onHideAdminToolSignal { get; set; }
        [Inject] public OnAdjustHPFromAdminToolSignal updateHPFromAdminTool {get; set;}
        [Inject] public OnSpawnEnemyFromAdminToolSignal onSpawnEnemyFromAdminToolSignal { get; set; }
        [Inject] public OnSpawnPowerUpFromAdminToolSignal onSpawnPowerUpFromAdminToolSignal { get; set; }
        [Inject] public OnSpawnHPPowerUpFromAdminToolSignal onSpawnHPPowerUpFromAdminToolSignal { get; set; }
        [Inject] public OnSpawnCoinFromAdminToolSignal onSpawnCoinFromAdminToolSignal { get; set; }


        /// <summary>
        /// Listeners are attached before view.Init() runs, so anything the view dispatches during
        /// its own initialization already reaches these handlers.
        /// </summary>
        public override void OnRegister()
        {
            view.OnSetDataGlobal.AddListener(SetDataGlobally);
            view.OnSaveDataGlobal.AddListener(SaveDataGlobally);
            view.OnUseGyroSignal.AddListener(UseGyro);
            view.OnUseJoystickSignal.AddListener(UseJoystick);
            view.OnHideAdminTool.AddListener(HideAdminTool);
            view.OnSpawnEnemy.AddListener(OnSpawnEnemy);
            view.OnSpawnPowerUp.AddListener(OnSpawnPowerUp);
            view.OnSpawnHpPowerUp.AddListener(OnSpawnHpPowerUp);
            view.OnSpawnCoin.AddListener(OnSpawnCoin);

            view.Init();
        }

        /// <summary>
        /// Each AddListener in OnRegister has a matching RemoveListener here, so after removal no
        /// view event still reaches this mediator's handlers.
        /// </summary>
        public override void OnRemove() {
            view.OnSetDataGlobal.RemoveListener(SetDataGlobally);
            view.OnSaveDataGlobal.RemoveListener(SaveDataGlobally);
            view.OnUseGyroSignal.RemoveListener(UseGyro);
            view.OnUseJoystickSignal.RemoveListener(UseJoystick);
            view.OnHideAdminTool.RemoveListener(HideAdminTool);
            view.OnSpawnEnemy.RemoveListener(OnSpawnEnemy);
            view.OnSpawnPowerUp.RemoveListener(OnSpawnPowerUp);
            view.OnSpawnHpPowerUp.RemoveListener(OnSpawnHpPowerUp);
            view.OnSpawnCoin.RemoveListener(OnSpawnCoin);
        }

        /// <summary>
        /// Strange signals run their listeners synchronously, so the HP adjustment fires only after
        /// every listener of the data-update signal has returned. Saving keeps the same order.
        /// </summary>
        void SetDataGlobally() {
            updateGamePlayData.Dispatch();
            updateHPFromAdminTool.Dispatch();
        }

        void SaveDataGlobally() {
            saveGamePlayData.Dispatch();
            updateHPFromAdminTool.Dispatch();
        }

        void UseGyro() {
            onUseGyroSignal.Dispatch();
        }

        void UseJoystick() {
            onUseJoystickSignal.Dispatch();
        }

        void HideAdminTool() {
            onHideAdminToolSignal.Dispatch();
        }

        /// <summary>
        /// The index from the view is passed on as is, with no range check here; for example, 2
        /// from the view dispatches 2.
        /// </summary>
        void OnSpawnEnemy(int index) {
            onSpawnEnemyFromAdminToolSignal.Dispatch(index);
        }

        void OnSpawnPowerUp(int index) {
            onSpawnPowerUpFromAdminToolSignal.Dispatch(index);
        }

        void OnSpawnHpPowerUp()
        {
            onSpawnHPPowerUpFromAdminToolSignal.Dispatch();
        }

        void OnSpawnCoin() {
            onSpawnCoinFromAdminToolSignal.Dispatch();
        }
    }
}
