// Replacement for StrangeIoC's mediation (View, Mediator, MediationBinder): as in the library, a View registers
// from View's own Awake and Start (a subclass that declares its own Awake or Start without calling the base one
// does not, unless a View above it registers it, or it is under a ContextView when that context starts). It
// registers with the context of the nearest ContextView above it once that context has its bindings (or, at
// Start with no ContextView above it, with the first context); it is injected and gets its bound mediator, added
// to its GameObject, injected with the view, then OnRegister. Child Views, inactive ones too, register with it.
// When the view is destroyed, its mediator gets OnRemove.
using System;
using System.Collections.Generic;
using UnityEngine;
using strange.extensions.context.impl;
using strange.extensions.injector.impl;

namespace strange.extensions.mediation.impl
{
	public class Mediator : MonoBehaviour
	{
		public virtual void OnRegister() { }

		public virtual void OnRemove() { }
	}

	public class View : MonoBehaviour
	{
		// Views that found no ContextView above them and no started first context; retried when one starts.
		static readonly List<View> waiting = new List<View>();

		[NonSerialized] internal MediationBinder binder;
		[NonSerialized] internal Mediator mediator;

		// At Awake a view that the code has just instantiated is not parented yet: it registers at Start.
		protected virtual void Awake()
		{
			Bubble(false);
		}

		protected virtual void Start()
		{
			Bubble(true);
		}

		protected virtual void OnDestroy()
		{
			Remove();
		}

		// A class that declares its own OnDestroy hides the one above; the engine's hook runs after the OnDestroy
		// step either way.
		internal override void EngineAfterDestroy()
		{
			Remove();
		}

		void Bubble(bool finalTry)
		{
			if (binder != null)
				return;
			for (Transform t = transform; t != null; t = t.parent)
			{
				ContextView root = t.GetComponent<ContextView>();
				if (root != null)
				{
					// A context that is not started yet registers the views under its ContextView when it starts.
					MVCSContext context = root.context as MVCSContext;
					if (context != null && context.mediationBinder.ready)
						context.mediationBinder.Register(this);
					return;
				}
			}
			if (!finalTry)
				return;
			MVCSContext first = Context.firstContext as MVCSContext;
			if (first != null && first.alive && first.mediationBinder.ready)
				first.mediationBinder.Register(this);
			else if (!waiting.Contains(this))
				waiting.Add(this);
		}

		internal static void RetryWaiting()
		{
			View[] views = waiting.ToArray();
			waiting.Clear();
			foreach (View view in views)
				if (view != null)
					view.Bubble(true);
		}

		void Remove()
		{
			if (binder == null)
				return;
			binder = null;
			if (mediator != null)
				mediator.OnRemove();
		}
	}

	public class MediationBinding
	{
		internal Type mediator;

		public MediationBinding To<T>() where T : Mediator
		{
			mediator = typeof(T);
			return this;
		}
	}

	public class MediationBinder
	{
		readonly InjectionBinder injectionBinder;
		readonly Dictionary<Type, MediationBinding> bindings = new Dictionary<Type, MediationBinding>();
		// Set once the context has mapped its bindings: views register from then on.
		internal bool ready;

		public MediationBinder(InjectionBinder injectionBinder)
		{
			this.injectionBinder = injectionBinder;
		}

		public MediationBinding Bind<T>() where T : View
		{
			MediationBinding binding = new MediationBinding();
			bindings[typeof(T)] = binding;
			return binding;
		}

		// Registers view and every View below it, inactive ones too; children before their parents, so that a
		// parent's OnRegister can reach its children's mediators.
		internal void Register(View view)
		{
			View[] views = view.GetComponentsInChildren<View>(true);
			for (int i = views.Length - 1; i >= 0; i--)
				if (views[i].binder == null)
					Mediate(views[i]);
		}

		void Mediate(View view)
		{
			view.binder = this;
			view.mediator = null;
			injectionBinder.Inject(view, null);
			MediationBinding binding;
			if (!bindings.TryGetValue(view.GetType(), out binding))
				return;
			view.mediator = (Mediator)view.gameObject.AddComponent(binding.mediator);
			injectionBinder.Inject(view.mediator, new Dictionary<Type, object> { { view.GetType(), view } });
			view.mediator.OnRegister();
		}
	}
}
