/*
 * Strange IoC context that runs only the default SignalContext binding and post-binding steps. It
 * adds no bindings of its own, even as the first context.
 */
using UnityEngine;
using strange.extensions.context.api;
using strange.extensions.context.impl;
using strange.extensions.command.api;

namespace aswangapocalypse
{
    public class MainContext : SignalContext 
    {
		public MainContext(MonoBehaviour contextView) : base(contextView)
        {
		}

		protected override void mapBindings()
        {
			base.mapBindings();

			if(Context.firstContext == this)
			{

			}
		}

		protected override void postBindings()
		{
			base.postBindings();

		}
	}
}
