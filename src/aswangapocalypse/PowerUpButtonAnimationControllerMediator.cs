/*
 * Connects the super power-up button view to game signals: a started super begins the view's
 * cooldown, the availability and initial-check signals refresh its state, and the view's finished
 * cooldown is re-sent as OnEndCoolDownSignal.
 */
using strange.extensions.mediation.impl;

namespace aswangapocalypse {
	public class PowerUpButtonAnimationControllerMediator : Mediator
	{
		[Inject]
		public PowerUpButtonAnimationControllerView view {
			get;
			set;
		}

		[Inject]
		public OnStartSuperPowerUp startPowerUp {
			get;
			set;
		}

		[Inject]
		public OnSuperAvailableSignal superAvailable {
			get;
			set;
		}

		[Inject]
		public OnEndCoolDownSignal endCoolDown {
			get;
			set;
		}

		[Inject]
		public InitialCheckSuperSignal initialCheck {
			get;
			set;
		}

		[Inject]
		public IPlayer player {
			get;
			set;
		}

		public override void OnRegister ()
		{
			view.onFinishCoolDown.AddListener (OnEndCoolDown);

			startPowerUp.AddListener (OnStartPowerCoolDown);
			superAvailable.AddListener (OnSuperAvailable);
			initialCheck.AddListener (OnSuperAvailable);

			// Init hands over the player and Animator that OnCheckSuper reads, so it must happen
			// before any signal reaches the view.
			view.Init(player);
		}

		public override void OnRemove ()
		{

			superAvailable.RemoveListener (OnSuperAvailable);
			startPowerUp.RemoveListener (OnStartPowerCoolDown);

			view.onFinishCoolDown.RemoveListener (OnEndCoolDown);
			initialCheck.RemoveListener (OnSuperAvailable);

		}

		private void OnStartPowerCoolDown ()
		{
			view.StartCoolDown ();
		}

		private void OnEndCoolDown ()
		{
			endCoolDown.Dispatch ();
		}

		private void OnSuperAvailable ()
		{
			view.OnCheckSuper ();
		
		}
	}
}
