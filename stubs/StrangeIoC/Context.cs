// Replacement for StrangeIoC's contexts (Context, CrossContext, MVCSContext, ContextView): a context is made
// from its ContextView, maps its bindings, then launches. The first context holds the cross-context bindings
// that later contexts share, until its ContextView is destroyed.
using UnityEngine;
using strange.extensions.command.impl;
using strange.extensions.injector.impl;
using strange.extensions.mediation.impl;

namespace strange.extensions.context.api
{
	public enum ContextKeys
	{
		CONTEXT_VIEW
	}
}

namespace strange.extensions.context.impl
{
	using strange.extensions.context.api;

	public class ContextView : MonoBehaviour
	{
		public Context context { get; set; }
	}

	public class Context
	{
		public static Context firstContext;

		protected MonoBehaviour contextView;

		public Context(MonoBehaviour view)
		{
			if (firstContext == null || !firstContext.alive)
				firstContext = this;
			contextView = view;
			ContextView root = view as ContextView;
			if (root != null)
				root.context = this;
			addCoreComponents();
			mapBindings();
			postBindings();
			Launch();
		}

		// False once the context view is destroyed.
		internal bool alive
		{
			get { return contextView != null; }
		}

		protected virtual void addCoreComponents() { }

		protected virtual void mapBindings() { }

		protected virtual void postBindings() { }

		public virtual void Launch() { }
	}

	public class CrossContext : Context
	{
		public InjectionBinder injectionBinder { get; set; }

		public CrossContext(MonoBehaviour view) : base(view) { }

		protected override void addCoreComponents()
		{
			base.addCoreComponents();
			CrossContext first = firstContext == this ? null : (CrossContext)firstContext;
			injectionBinder = new InjectionBinder(first == null ? null : first.injectionBinder);
		}
	}

	public class MVCSContext : CrossContext
	{
		public MediationBinder mediationBinder { get; set; }
		public CommandBinder commandBinder { get; set; }

		public MVCSContext(MonoBehaviour view) : base(view) { }

		protected override void addCoreComponents()
		{
			base.addCoreComponents();
			injectionBinder.Bind(typeof(GameObject), ContextKeys.CONTEXT_VIEW).ToValue(contextView.gameObject);
			mediationBinder = new MediationBinder(injectionBinder);
			commandBinder = new CommandBinder(injectionBinder);
		}

		// The bindings are mapped: the active Views already under the context view register now, and, in the
		// first context, the Views that found no context at their Start.
		protected override void postBindings()
		{
			base.postBindings();
			mediationBinder.ready = true;
			View[] views = contextView.GetComponentsInChildren<View>();
			for (int i = views.Length - 1; i >= 0; i--)
				if (views[i].binder == null)
					mediationBinder.Register(views[i]);
			if (firstContext == this)
				View.RetryWaiting();
		}
	}
}
