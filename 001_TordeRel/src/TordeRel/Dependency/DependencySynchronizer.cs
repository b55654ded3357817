using System.Collections.Generic;
using UnityEngine;

namespace TordeRel.Dependency
{
	public delegate void DependencyAction();


	public static class DependencySynchronizer
	{
		private class Entry
		{
			public (int priority, int hierarchyDepth, int dependencyDepth, long order) Key;
			public DependencyAction Action;
		}

		private static readonly SortedSet<Entry> queue =
			new SortedSet<Entry>(Comparer<Entry>.Create((a, b) => a.Key.CompareTo(b.Key)));

		private static long order;

		private static Runner runner;


		// Queues the action for this frame's LateUpdate; the result is the handle for Remove.
		public static object Add(DependencyAction action, int priority, int hierarchyDepth, int dependencyDepth)
		{
			if (runner == null)
			{
				runner = new GameObject("[DependencySynchronizer]").AddComponent<Runner>();
			}

			var entry = new Entry { Key = (priority, hierarchyDepth, dependencyDepth, order++), Action = action };
			queue.Add(entry);
			return entry;
		}


		public static void Remove(object handle)
		{
			if (handle is Entry entry)
			{
				queue.Remove(entry);
			}
		}


		private class Runner : MonoBehaviour
		{
			private void Awake() => DontDestroyOnLoad(gameObject);

			// Actions queued while running are run in the same pass, in order.
			private void LateUpdate()
			{
				while (queue.Count > 0)
				{
					var entry = queue.Min;
					queue.Remove(entry);
					entry.Action();
				}
			}
		}
	}
}
