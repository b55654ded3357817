/*
 * Raises Changed with itself as sender, and GetService can subscribe to it.
 */
using System;

namespace TordeRel
{
	public interface IDependencyObject
	{
		event Action<IDependencyObject> Changed;
	}
}
