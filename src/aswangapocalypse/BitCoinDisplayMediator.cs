/*
 * Gives the wallet display view the injected game settings when it registers; removal does
 * nothing.
 */
using strange.extensions.mediation.impl;

namespace aswangapocalypse
{
	public class BitCoinDisplayMediator : Mediator
	{
		[Inject]
		public BitCoinDisplayView view { get; set; }
		[Inject]
		public IGameSettings gameSettings { get; set; }

		public override void OnRegister()
		{
			view.Init(gameSettings);	
		}

		public override void OnRemove()
		{
			
		}
	}
}
