// Replacement for StrangeIoC's commands (Command, CommandBinder, SignalCommandBinder): a key bound to a command
// type; each trigger creates a new command, injects it (the payload by its type) and runs Execute.
using System;
using System.Collections.Generic;
using strange.extensions.injector.impl;
using strange.extensions.signal.impl;

namespace strange.extensions.command.impl
{
	public class Command
	{
		public virtual void Execute() { }
	}

	public class CommandBinding
	{
		internal Type command;

		public CommandBinding To<T>() where T : Command
		{
			command = typeof(T);
			return this;
		}
	}

	public class CommandBinder
	{
		protected readonly InjectionBinder injectionBinder;
		readonly Dictionary<object, CommandBinding> bindings = new Dictionary<object, CommandBinding>();

		public CommandBinder(InjectionBinder injectionBinder)
		{
			this.injectionBinder = injectionBinder;
		}

		public virtual CommandBinding Bind<T>()
		{
			CommandBinding binding = new CommandBinding();
			bindings[typeof(T)] = binding;
			return binding;
		}

		// Runs a new instance of the command bound to key.
		internal void ReactTo(object key, Type payloadType, object payload)
		{
			CommandBinding binding;
			if (!bindings.TryGetValue(key, out binding))
				return;
			Dictionary<Type, object> values = null;
			if (payloadType != null)
				values = new Dictionary<Type, object> { { payloadType, payload } };
			Command command = (Command)Activator.CreateInstance(binding.command);
			injectionBinder.Inject(command, values);
			command.Execute();
		}
	}

	// Keys are signal types: the signal is bound as an injectable singleton (unless already bound), and each of
	// its dispatches runs the command bound to it.
	public class SignalCommandBinder : CommandBinder
	{
		public SignalCommandBinder(InjectionBinder injectionBinder) : base(injectionBinder) { }

		public override CommandBinding Bind<T>()
		{
			if (injectionBinder.GetBinding<T>() == null)
				injectionBinder.Bind<T>().ToSingleton();
			BaseSignal signal = (BaseSignal)(object)injectionBinder.GetInstance<T>();
			signal.commands = (payloadType, payload) => ReactTo(typeof(T), payloadType, payload);
			return base.Bind<T>();
		}
	}
}
