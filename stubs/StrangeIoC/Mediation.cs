// Replacement for StrangeIoC's mediation (View, Mediator, MediationBinder): a View registers with the context
// of the nearest ContextView above it once that context has its bindings (or, with no ContextView above it,
// at Start with the first context); it is injected and gets its bound mediators, added to its GameObject,
// injected with the view, then OnRegister. Child Views, inactive ones too, register with it. When the view
// is destroyed, its mediators get OnRemove.
using System;
using System.Collections.Generic;
using UnityEngine;
using strange.extensions.context.impl;
using strange.extensions.injector.impl;

namespace strange.extensions.mediation.api
{
	public interface IMediator
	{
		void OnRegister();
		void OnRemove();
	}
}

namespace strange.extensions.mediation.impl
{
	using strange.extensions.mediation.api;

	public class Mediator : MonoBehaviour, IMediator
	{
		public virtual void OnRegister() { }

		public virtual void OnRemove() { }
	}

	public class View : MonoBehaviour
	{
		// Views that found no ContextView above them and no started first context; retried when one starts.
		static readonly List<View> waiting = new List<View>();

		[NonSerialized] internal MediationBinder binder;
		[NonSerialized] internal List<IMediator> mediators;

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

		// A class that declares its own Awake, Start or OnDestroy hides the ones above; the engine's hooks run
		// after those steps either way.
		internal override void EngineAfterAwake()
		{
			Bubble(false);
		}

		internal override void EngineAfterStart()
		{
			Bubble(true);
		}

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
			foreach (IMediator mediator in mediators)
				mediator.OnRemove();
		}
	}

	public class MediationBinding
	{
		internal readonly List<Type> mediators = new List<Type>();

		public MediationBinding To<T>() where T : Mediator
		{
			mediators.Add(typeof(T));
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
			view.mediators = new List<IMediator>();
			injectionBinder.Inject(view, null);
			MediationBinding binding;
			if (!bindings.TryGetValue(view.GetType(), out binding))
				return;
			Dictionary<Type, object> values = new Dictionary<Type, object> { { view.GetType(), view } };
			foreach (Type type in binding.mediators)
			{
				Mediator mediator = (Mediator)view.gameObject.AddComponent(type);
				view.mediators.Add(mediator);
				injectionBinder.Inject(mediator, values);
				mediator.OnRegister();
			}
		}
	}
}
