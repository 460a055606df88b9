/*
 * Declares the Strange signal types used across the game. Each is an empty subclass whose type
 * serves as its injection key. Where there is a generic argument, it is the payload that every
 * listener receives on Dispatch.
 */
using strange.extensions.signal.impl;
using UnityEngine;

namespace aswangapocalypse
{
    public class StartGameSignal : Signal {} //Signal sent when user taps the start game button
    public class StartSignal : Signal {} //Signal sent when the scene starts
    public class OnHitPlayerSignal : Signal<float> {} //Signal sent when player is hit by monster
    public class OnHitExplosionSignal : Signal<GameObject> {}
    public class OnHitMonsterSignal : Signal<int> {} //Signal sent when player monster is hit
    public class OnGameOverSignal : Signal<int> {}
    public class OnGetCoinSignal : Signal<int> {}
    public class OnInstantiateCoinSignal : Signal<Vector3> {}
    public class OnPlaySFXSignal : Signal<SFX_TYPE> {}
    public class OnPlayLoopSFXSignal : Signal<LOOP_SFX_TYPE> { } 
    public class OnStopLoopSFXSignal : Signal<LOOP_SFX_TYPE> { }
    public class OnRessurectSignal : Signal<bool> { }
    public class OnFinalGameOverSignal : Signal { }
    public class OnUpdateHudSignal : Signal { }
    public class OnPauseSignal : Signal<bool> { }
    public class LoadingScreenSignal : Signal<bool> { }
	public class OnPowerUpHPSignal : Signal<int> {}
	public class OnPowerUpExplosionSignal : Signal {}
	/// <summary>
	/// On use and on expiry, PowerUpSlowView dispatches its own instance-level Signal fields rather
	/// than this type.
	/// </summary>
	public class OnPowerUpSlowSignal : Signal {}
    public class OnStartSuperPowerUp : Signal { }
    public class OnEndSuperPowerUp : Signal { }
    public class OnSuperAvailableSignal : Signal { }
    public class OnEndSuperCooldDownSignal : Signal { }
    /// <summary>
    /// The admin tool mediator dispatches one of these two and always follows it with
    /// OnAdjustHPFromAdminToolSignal.
    /// </summary>
    public class OnUpdateGameDataSignal : Signal { }
    public class OnSaveGameDataSignal : Signal { }
    /// <summary>
    /// Gyro and joystick selections are separate parameterless signals. The admin tool mediator
    /// fires each once for each matching view event.
    /// </summary>
    public class OnUseGyroSignal : Signal { }
    public class OnUseJoystickSignal : Signal { }
    public class OnShowAdminToolSignal : Signal { }
    public class OnHideAdminToolSignal : Signal { }
    public class OnAdjustHPFromAdminToolSignal : Signal { }
    /// <summary>
    /// Both carry an index that the admin tool mediator forwards unchanged from its view.
    /// </summary>
    public class OnSpawnEnemyFromAdminToolSignal : Signal<int> { }
    public class OnSpawnPowerUpFromAdminToolSignal : Signal<int> { }
    public class OnSpawnHPPowerUpFromAdminToolSignal : Signal { }
    public class OnSpawnCoinFromAdminToolSignal : Signal { }
    public class OnEquipItemSignal : Signal<int> { }
    public class OnShowContinuePageSignal : Signal { }
    public class InitialCheckSuperSignal : Signal { }
    public class OnEndCoolDownSignal : Signal { }
}
