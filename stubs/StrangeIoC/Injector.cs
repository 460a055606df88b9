// Replacement for StrangeIoC's injector (InjectionBinder, InjectionBinding): bindings by type and name, a new
// instance per request or one singleton, cross-context bindings shared with the other contexts, and the
// setting of [Inject] properties by reflection.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace strange.extensions.injector.impl
{
	public class InjectionBinding
	{
		readonly InjectionBinder binder;
		readonly Type type;
		readonly object name;
		internal Type concrete;
		internal bool singleton;
		internal object value;

		internal InjectionBinding(InjectionBinder binder, Type type, object name)
		{
			this.binder = binder;
			this.type = type;
			this.name = name;
			concrete = type;
		}

		public InjectionBinding To<T>()
		{
			concrete = typeof(T);
			return this;
		}

		public InjectionBinding ToSingleton()
		{
			singleton = true;
			return this;
		}

		public InjectionBinding ToValue(object value)
		{
			this.value = value;
			return this;
		}

		// Also visible from every context that shares this binder's cross-context bindings.
		public InjectionBinding CrossContext()
		{
			binder.crossContextBindings[(type, name)] = this;
			return this;
		}
	}

	public class InjectionBinder
	{
		readonly Dictionary<(Type, object), InjectionBinding> bindings = new Dictionary<(Type, object), InjectionBinding>();
		internal readonly Dictionary<(Type, object), InjectionBinding> crossContextBindings;

		// first: the binder whose cross-context bindings this one shares; null makes this binder hold them.
		public InjectionBinder(InjectionBinder first)
		{
			crossContextBindings = first == null ? new Dictionary<(Type, object), InjectionBinding>() : first.crossContextBindings;
		}

		public InjectionBinding Bind<T>()
		{
			return Bind(typeof(T), null);
		}

		public InjectionBinding Bind(Type type, object name)
		{
			InjectionBinding binding = new InjectionBinding(this, type, name);
			bindings[(type, name)] = binding;
			return binding;
		}

		public InjectionBinding GetBinding<T>()
		{
			return GetBinding(typeof(T), null);
		}

		// This binder's own binding, else a cross-context one; null when the type is unbound.
		public InjectionBinding GetBinding(Type type, object name)
		{
			InjectionBinding binding;
			if (bindings.TryGetValue((type, name), out binding) || crossContextBindings.TryGetValue((type, name), out binding))
				return binding;
			return null;
		}

		public T GetInstance<T>()
		{
			return (T)GetInstance(typeof(T), null);
		}

		// A singleton's one instance, or a new injected instance of the bound type; unbound types are an error.
		public object GetInstance(Type type, object name)
		{
			InjectionBinding binding = GetBinding(type, name);
			if (binding == null)
				throw new InvalidOperationException("Injection: nothing is bound to " + type + (name == null ? "" : " named " + name));
			if (binding.value != null)
				return binding.value;
			object instance = Activator.CreateInstance(binding.concrete);
			if (binding.singleton)
				binding.value = instance;
			Inject(instance, null);
			return instance;
		}

		// Sets every [Inject] property of target. An unnamed property whose type is a key of values takes that
		// value (the view for its mediator, the payload for a command); the others come from the bindings.
		public void Inject(object target, Dictionary<Type, object> values)
		{
			foreach (PropertyInfo property in target.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			{
				Inject attribute = (Inject)Attribute.GetCustomAttribute(property, typeof(Inject));
				if (attribute == null)
					continue;
				object value;
				if (attribute.name != null || values == null || !values.TryGetValue(property.PropertyType, out value))
					value = GetInstance(property.PropertyType, attribute.name);
				property.SetValue(target, value);
			}
		}
	}
}
