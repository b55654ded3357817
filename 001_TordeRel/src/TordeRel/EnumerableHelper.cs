/*
 * Adds LINQ-style extensions for picking a random element, detecting duplicates and finding the
 * index of the first match. The overloads without a Random argument forward to the overloads that
 * take one, passing a shared static instance. The predicate overloads filter with Where and then
 * forward to the unfiltered pick. Picking materializes the whole sequence into an array first, so
 * it is enumerated fully once per call.
 */
namespace TordeRel
{
    using System;
    using System.Linq;
    using System.Collections.Generic;

    public static class EnumerableHelper
	{
		/// <summary>
		/// Created once for the class, so every call that omits a Random draws successive values
		/// from this same generator.
		/// </summary>
		private static Random random = new Random();

		public static T TakeRandom<T>(this IEnumerable<T> enumerable)
		{
			return TakeRandom(enumerable, random);
		}

		public static T TakeRandom<T>(this IEnumerable<T> enumerable, Random random)
		{
			var values = enumerable.ToArray();
			if (values.Length == 0)
				throw new InvalidOperationException("Enumeration object is empty");

			// Next excludes its upper bound, so with 4 values the index is one of 0 to 3.
			return values[random.Next(0, values.Length)];
		}

		public static T TakeRandomOrDefault<T>(this IEnumerable<T> enumerable)
		{
			return TakeRandomOrDefault(enumerable, random);
		}

		public static T TakeRandomOrDefault<T>(this IEnumerable<T> enumerable, Random random)
		{
			var values = enumerable.ToArray();
			// An empty sequence yields null for reference types and zero for value types, which
			// cannot be told apart from a real element equal to that default.
			if (values.Length == 0)
				return default(T);

			return values[random.Next(0, values.Length)];
		}

		public static T TakeRandom<T>(this IEnumerable<T> enumerable, Func<T, bool> predicate)
		{
			return TakeRandom(enumerable, predicate, random);
		}

		public static T TakeRandom<T>(this IEnumerable<T> enumerable, Func<T, bool> predicate, Random random)
		{
			return TakeRandom(enumerable.Where(predicate), random);
		}

		public static T TakeRandomOrDefault<T>(this IEnumerable<T> enumerable, Func<T, bool> predicate)
		{
			return TakeRandomOrDefault(enumerable, predicate, random);
		}

		public static T TakeRandomOrDefault<T>(this IEnumerable<T> enumerable, Func<T, bool> predicate, Random random)
		{
			return TakeRandomOrDefault(enumerable.Where(predicate), random);
		}

		public static bool HasDuplicates<T>(this IEnumerable<T> enumerable)
		{
			return HasDuplicates(enumerable, EqualityComparer<T>.Default);
		}

		public static bool HasDuplicates<T>(this IEnumerable<T> enumerable, IEqualityComparer<T> comparer)
		{
			if (enumerable == null)
				throw new ArgumentNullException("enumerable");
			if (comparer == null)
				throw new ArgumentNullException("comparer");

			// HashSet.Add returns false when an equal element is already present under the
			// comparer, so the scan stops at the first repeat without reading the rest.
			var values = new HashSet<T>(comparer);
			foreach (T t in enumerable)
			{
				if (!values.Add(t))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Counts every element enumerated, matched or not, so the result is the zero-based
		/// position of the first match, or -1 when none matches.
		/// </summary>
		public static int IndexOf<T>(this IEnumerable<T> enumerable, Predicate<T> predicate)
		{
			int index = 0;
			foreach (var item in enumerable)
			{
				if (predicate(item))
				{
					return index;
				}
				index++;
			}
			return -1;
		}

		public static int IndexOf<T>(this IEnumerable<T> enumerable, Predicate<T> predicate, out T t)
		{
			int index = 0;
			foreach (var item in enumerable)
			{
				if (predicate(item))
				{
					t = item;
					return index;
				}
				index++;
			}
			t = default(T);
			return -1;
		}
	}
}
