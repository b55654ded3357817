using System;

namespace TordeRel
{
	// Marks a field holding a dependency; see InitializationBehaviour.
	[AttributeUsage(AttributeTargets.Field)]
	public class InjectedAttribute : Attribute
	{
	}
}
