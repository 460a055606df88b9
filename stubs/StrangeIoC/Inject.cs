// Replacement for StrangeIoC's Inject attribute (global namespace, as the callers write it): marks a property
// that the context sets; `[Inject(ContextKeys.CONTEXT_VIEW)]` asks for the binding of that name.
using System;

[AttributeUsage(AttributeTargets.Property)]
public class Inject : Attribute
{
	public readonly object name;

	public Inject() { }

	public Inject(object name)
	{
		this.name = name;
	}
}
