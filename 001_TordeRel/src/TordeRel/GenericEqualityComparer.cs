/*
 * Compares two values with the default equality comparer of their type.
 */
using System.Collections.Generic;

namespace TordeRel
{
	public static class GenericEqualityComparer
	{
		public static bool Equals<T>(T a, T b)
		{
			return EqualityComparer<T>.Default.Equals(a, b);
		}
	}
}
