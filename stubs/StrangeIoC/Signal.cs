// Replacement for StrangeIoC's signals (Signal, Signal<T>): listeners called on Dispatch, once-listeners
// dropped after their first call, and the hook by which a SignalCommandBinder runs the bound commands.
using System;
using System.Collections.Generic;

namespace strange.extensions.signal.impl
{
	public abstract class BaseSignal
	{
		// Set by SignalCommandBinder: called after the listeners with the payload's type and value.
		internal Action<Type, object> commands;
	}

	public class Signal : BaseSignal
	{
		readonly List<Action> listeners = new List<Action>();
		readonly List<Action> onceListeners = new List<Action>();

		public void AddListener(Action callback)
		{
			if (!listeners.Contains(callback))
				listeners.Add(callback);
		}

		public void AddOnce(Action callback)
		{
			if (!onceListeners.Contains(callback))
				onceListeners.Add(callback);
		}

		public void RemoveListener(Action callback)
		{
			listeners.Remove(callback);
			onceListeners.Remove(callback);
		}

		public void Dispatch()
		{
			Action[] once = onceListeners.ToArray();
			onceListeners.Clear();
			foreach (Action callback in listeners.ToArray())
				callback();
			foreach (Action callback in once)
				callback();
			if (commands != null)
				commands(null, null);
		}
	}

	public class Signal<T> : BaseSignal
	{
		readonly List<Action<T>> listeners = new List<Action<T>>();
		readonly List<Action<T>> onceListeners = new List<Action<T>>();

		public void AddListener(Action<T> callback)
		{
			if (!listeners.Contains(callback))
				listeners.Add(callback);
		}

		public void AddOnce(Action<T> callback)
		{
			if (!onceListeners.Contains(callback))
				onceListeners.Add(callback);
		}

		public void RemoveListener(Action<T> callback)
		{
			listeners.Remove(callback);
			onceListeners.Remove(callback);
		}

		public void Dispatch(T value)
		{
			Action<T>[] once = onceListeners.ToArray();
			onceListeners.Clear();
			foreach (Action<T> callback in listeners.ToArray())
				callback(value);
			foreach (Action<T> callback in once)
				callback(value);
			if (commands != null)
				commands(typeof(T), value);
		}
	}
}
