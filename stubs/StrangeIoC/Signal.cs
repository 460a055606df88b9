// Replacement for StrangeIoC's signals (Signal, Signal<T>): listeners called on Dispatch, and the hook by which
// a SignalCommandBinder runs the bound command.
using System;
using System.Collections.Generic;

namespace strange.extensions.signal.impl
{
	public abstract class BaseSignal
	{
		// Set by SignalCommandBinder: called after the listeners with the payload's type and value.
		internal Action<Type, object> commands;
	}

	public abstract class BaseSignal<TCallback> : BaseSignal
	{
		protected readonly List<TCallback> listeners = new List<TCallback>();

		public void AddListener(TCallback callback)
		{
			if (!listeners.Contains(callback))
				listeners.Add(callback);
		}

		public void RemoveListener(TCallback callback)
		{
			listeners.Remove(callback);
		}
	}

	public class Signal : BaseSignal<Action>
	{
		public void Dispatch()
		{
			foreach (Action callback in listeners.ToArray())
				callback();
			if (commands != null)
				commands(null, null);
		}
	}

	public class Signal<T> : BaseSignal<Action<T>>
	{
		public void Dispatch(T value)
		{
			foreach (Action<T> callback in listeners.ToArray())
				callback(value);
			if (commands != null)
				commands(typeof(T), value);
		}
	}
}
