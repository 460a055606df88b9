using UnityEngine;
using strange.extensions.command.impl;
using strange.extensions.context.impl;

namespace aswangapocalypse
{
	/// <summary>
	/// Context whose commands are run by signals: commandBinder binds signal types to commands. Launching
	/// dispatches StartSignal when the context has bound it; a context that binds nothing starts without it.
	/// </summary>
	public class SignalContext : MVCSContext
	{
		public SignalContext(MonoBehaviour contextView) : base(contextView)
		{
		}

		protected override void addCoreComponents()
		{
			base.addCoreComponents();
			commandBinder = new SignalCommandBinder(injectionBinder);
		}

		public override void Launch()
		{
			base.Launch();
			if(injectionBinder.GetBinding<StartSignal>() != null)
			{
				injectionBinder.GetInstance<StartSignal>().Dispatch();
			}
		}
	}
}
