using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace TordeRel
{
	/// <summary>
	/// Runs AwakeEx as a coroutine; OnEnableEx and OnDisableEx are called only once it has ended.
	/// AwakeEx may yield nested IEnumerables, which run in place; any other item waits a frame.
	/// </summary>
	public class InitializationBehaviour : MonoBehaviour, IDependencyObject
	{
		public event Action<IDependencyObject> Changed;

		public bool IsInitialized { get; private set; }

		private bool _isEnabledEx;


		protected void SetChanged()
		{
			Changed?.Invoke(this);
		}


		private void Awake()
		{
			StartCoroutine(Initialize());
		}


		private IEnumerator Initialize()
		{
			foreach (var _ in Flatten(AwakeEx()))
			{
				yield return null;
			}

			IsInitialized = true;

			if (isActiveAndEnabled)
			{
				EnableEx();
			}
		}


		private void OnEnable()
		{
			if (IsInitialized)
			{
				EnableEx();
			}
		}


		private void OnDisable()
		{
			if (_isEnabledEx)
			{
				_isEnabledEx = false;
				OnDisableEx();
			}
		}


		private void EnableEx()
		{
			if (!_isEnabledEx)
			{
				_isEnabledEx = true;
				OnEnableEx();
			}
		}


		protected virtual IEnumerable AwakeEx()
		{
			yield break;
		}


		protected virtual void OnEnableEx()
		{
		}


		protected virtual void OnDisableEx()
		{
		}


		protected virtual void OnServiceChanged()
		{
		}


		public int HierarchyDepth
		{
			get
			{
				int depth = 0;
				for (var parent = transform.parent; parent != null; parent = parent.parent)
				{
					depth++;
				}

				return depth;
			}
		}


		// 0 without injected InitializationBehaviours, else one more than the deepest of them.
		public int DependencyDepth
		{
			get
			{
				int depth = 0;
				foreach (var value in InjectedValues())
				{
					if (value is InitializationBehaviour dependency && dependency != null)
					{
						depth = System.Math.Max(depth, dependency.DependencyDepth + 1);
					}
				}

				return depth;
			}
		}


		protected bool AreAllDependenciesBound()
		{
			foreach (var value in InjectedValues())
			{
				if (IsNull(value) || value is IBinding binding && !binding.IsBound)
				{
					return false;
				}
			}

			return true;
		}


		private IEnumerable<object> InjectedValues()
		{
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic |
			                           BindingFlags.DeclaredOnly;

			for (var type = GetType(); type != null; type = type.BaseType)
			{
				foreach (var field in type.GetFields(flags))
				{
					if (field.IsDefined(typeof(InjectedAttribute), false))
					{
						yield return field.GetValue(this);
					}
				}
			}
		}


		// Destroyed Unity objects are not null references but compare equal to null.
		private static bool IsNull(object value)
		{
			return value == null || value is UnityEngine.Object unityObject && unityObject == null;
		}


		/// <summary>
		/// Yields null each frame until every sequence has ended; they are stepped side by side.
		/// </summary>
		public static IEnumerable WaitAll(params IEnumerable[] all)
		{
			var running = new List<IEnumerator>();
			foreach (var enumerable in all)
			{
				running.Add(Flatten(enumerable).GetEnumerator());
			}

			while (true)
			{
				running.RemoveAll(enumerator => !enumerator.MoveNext());
				if (running.Count == 0)
				{
					yield break;
				}

				yield return null;
			}
		}


		// Yields the items of nested IEnumerables in place, so each item stands for one frame.
		private static IEnumerable Flatten(IEnumerable root)
		{
			var stack = new Stack<IEnumerator>();
			if (root != null)
			{
				stack.Push(root.GetEnumerator());
			}

			while (stack.Count > 0)
			{
				var top = stack.Peek();
				if (!top.MoveNext())
				{
					stack.Pop();
				}
				else if (top.Current is IEnumerable nested)
				{
					stack.Push(nested.GetEnumerator());
				}
				else
				{
					yield return top.Current;
				}
			}
		}


		/// <summary>
		/// Looks the service up at once: on the GameObject called name, or in the parents when name
		/// is empty. The returned sequence waits, if asked to, until the service is initialized.
		/// </summary>
		protected IEnumerable GetService<T>(out T service, string name, bool optional, bool waitForInitialization,
			bool observeChanges) where T : class
		{
			if (string.IsNullOrEmpty(name))
			{
				service = GetComponentInParent<T>();
			}
			else
			{
				var owner = GameObject.Find(name);
				service = owner != null ? owner.GetComponent<T>() : null;
			}

			if (IsNull(service))
			{
				service = null;
				if (!optional)
				{
					Debug.LogError($"{GetType().Name}: service {typeof(T).Name} {name.Quoted()} not found", this);
				}
			}
			else if (observeChanges && service is IDependencyObject observed)
			{
				// Passed on only between OnEnableEx and OnDisableEx; the handler unsubscribes itself
				// once this behaviour is destroyed.
				Action<IDependencyObject> handler = null;
				handler = sender =>
				{
					if (this == null)
					{
						observed.Changed -= handler;
					}
					else if (_isEnabledEx)
					{
						OnServiceChanged();
					}
				};
				observed.Changed += handler;
			}

			return WaitForInitialization(waitForInitialization ? service as InitializationBehaviour : null);
		}


		private static IEnumerable WaitForInitialization(InitializationBehaviour service)
		{
			while (service != null && !service.IsInitialized)
			{
				yield return null;
			}
		}
	}
}
