/*
 * Keeps a component's value in step with what GetData computes, and recomputes it when the
 * component is enabled, when its service changes, or when the held dependency object raises
 * Changed. UpdateBinding queues one deferred recompute on DependencySynchronizer, passing this
 * component's hierarchy and dependency depths. UpdateBindingImmediate cancels that pending entry
 * and recomputes at once. SetData saves the old value as DataPrevious, swaps in the new one and
 * raises DataChanged, then queues a finish step that ends the changing state. KeyBinding reuses
 * the current data while its key is unchanged, and RootBinding serves a value set from outside.
 */
using System;
using System.Collections;
using TordeRel.Dependency;
using TordeRel.WinRT;
using UnityEngine;

namespace TordeRel
{
	public abstract class Binding<TData> : InitializationBehaviour, IBinding<TData>
	{
		public TData DataPrevious { get; private set; }

		private TData _dataCurrent;

		private bool _isChanging;

		public TData DataCurrent
		{
			get => _dataCurrent;
			private set
			{
				// Moves the Changed subscription from the old value to the new one, so only the
				// held object's changes reach SetChanged.
				if (!Equals(value, _dataCurrent))
				{
					if (_dataCurrent is IDependencyObject oldObject)
					{
						oldObject.Changed -= delegate_OnDataCalledSetChanged;
					}

					_dataCurrent = value;

					if (_dataCurrent is IDependencyObject newObject)
					{
						newObject.Changed += delegate_OnDataCalledSetChanged;
					}
				}
			}
		}

		public TData Data
			=> Binding.CheckDataToReturn == null || Binding.CheckDataToReturn(this) != Binding.Data.Previous ? DataCurrent : DataPrevious;

		public bool IsBound => Data != null;

		bool IBinding.IsChanging => _isChanging;

		protected bool CheckForDataEquality { get; set; }

		public event OnBindingDataChanged<TData> DataChanged;


		public Binding()
		{
			// Each delegate is created once here, so every queue entry and Changed subscription
			// reuses the same instance.
			delegate_deferredUpdateBinding = _deferredUpdateBinding;
			delegate_finishUpdate = _finishUpdate;
			delegate_OnDataCalledSetChanged = OnDataCalledSetChanged;
		}


		protected override IEnumerable AwakeEx()
		{
			// Collections skip the equality test, so a new collection always counts as a change
			// unless both values are null.
			CheckForDataEquality = !WinRTHelper.IsAssignableFrom(typeof(IEnumerable), typeof(TData));

			return base.AwakeEx();
		}


		protected override void OnEnableEx()
		{
			base.OnEnableEx();

			UpdateBinding();
		}


		protected override void OnServiceChanged()
		{
			base.OnServiceChanged();

			UpdateBindingImmediate();
		}


		protected override void OnDisableEx()
		{
			// Clearing to default drops the Changed subscription and raises DataChanged before any
			// subclass reset.
			SetData(default(TData));
			ResetBinding();

			base.OnDisableEx();
		}


		protected virtual void ResetBinding()
		{
		}


		protected abstract TData GetData();


		private TData _GetData()
		{
			TData ret = default(TData);

			var savedCheckDataToReturn = Binding.CheckDataToReturn;
			// The hook is cleared while GetData runs, so reads of Data inside it see current
			// values; finally restores it even if GetData throws.
			Binding.CheckDataToReturn = null;

			try
			{
				if (AreAllDependenciesBound())
				{
					ret = GetData();
				}
				else
				{
					ResetBinding();
				}
			}
			finally
			{
				Binding.CheckDataToReturn = savedCheckDataToReturn;
			}

			return ret;
		}


		/*
		 * data binding
		 */
		private readonly DependencyAction delegate_deferredUpdateBinding;

		private readonly DependencyAction delegate_finishUpdate;

		private readonly Action<IDependencyObject> delegate_OnDataCalledSetChanged;

		private void OnDataCalledSetChanged(IDependencyObject obj) => SetChanged();

		private object _handleUpdateBinding;

		public void UpdateBinding()
		{
			if (_handleUpdateBinding == null)
			{
				// Priority is 1 while a change is in progress and 0 otherwise; a stored handle
				// means an update is already queued.
				_handleUpdateBinding = DependencySynchronizer.Add(delegate_deferredUpdateBinding, _isChanging ? 1 : 0,
					HierarchyDepth, DependencyDepth);
			}
		}


		private void _deferredUpdateBinding()
		{
			_handleUpdateBinding = null;

			UpdateBindingImmediate();
		}


		public virtual void UpdateBindingImmediate()
		{
			if (_handleUpdateBinding != null)
			{
				DependencySynchronizer.Remove(_handleUpdateBinding);
				_handleUpdateBinding = null;
			}

			TData newData;

			try
			{
				newData = _GetData();
			}
			catch (Exception e)
			{
				// The exception is logged and the current data is kept unchanged.
				Debug.LogWarning(e, this);
				return;
			}

			SetData(newData);
		}


		private void SetData(TData data)
		{
			if (DataCurrent == null && data == null ||
			    CheckForDataEquality && Equals(DataCurrent, data))
			{
				return;
			}

			// A second change arriving before the finish step runs is queued again instead of
			// overwriting DataPrevious.
			if (_isChanging)
			{
				UpdateBinding();
				return;
			}

			DataPrevious = DataCurrent;
			// The finish step is queued with both depths at int.MaxValue.
			DependencySynchronizer.Add(delegate_finishUpdate, 0, int.MaxValue, int.MaxValue);
			_isChanging = true;

			var before = DataCurrent;
			var after = data;

			DataCurrent = data;

			DataChanges(before, after);

			SetChanged();
		}


		private void _finishUpdate()
		{
			// After this, DataPrevious equals DataCurrent, so Data returns the same value whatever
			// the hook answers.
			DataPrevious = DataCurrent;
			_isChanging = false;
		}


		public T Get<T>(Func<TData, T> selector) where T : class
		{
			return Data != null ? selector(Data) : default(T);
		}


		/*
		 * events
		 */
		protected virtual void DataChanges(TData before, TData after)
		{
			DataChanged?.Invoke(before, after);
		}


		/*
		 * comparison
		 */
		protected virtual bool Equals(TData a, TData b)
		{
			return GenericEqualityComparer.Equals(a, b);
		}
	}


	public abstract class KeyBinding<TKey, TData> : Binding<TData>
	{
		private bool _isKeyCached;
		private TKey _cachedKey;


		protected override TData GetData()
		{
			var key = GetKey();
			// For example, if GetKey returns 5 twice in a row, the second call returns DataCurrent
			// without calling GetData(5).
			if (_isKeyCached && object.Equals(key, _cachedKey))
			{
				return DataCurrent;
			}

			_isKeyCached = true;
			_cachedKey = key;
			// A null key yields default without calling GetData(key), but the null key is still
			// cached.
			return key != null ? GetData(key) : default(TData);
		}


		protected abstract TKey GetKey();


		protected abstract TData GetData(TKey key);


		protected override void ResetBinding()
		{
			// Forgetting the key forces the next GetData to fetch again, even when the key is
			// equal.
			_cachedKey = default(TKey);
			_isKeyCached = false;

			base.ResetBinding();
		}
	}


	public class RootBinding<TData> : Binding<TData>
	{
		private TData _data;

		protected override TData GetData() => _data;

		public void Set(TData data)
		{
			// Set defers the recompute to the synchronizer, while SetImmediate recomputes at once.
			_data = data;
			UpdateBinding();
		}

		public void SetImmediate(TData data)
		{
			_data = data;
			UpdateBindingImmediate();
		}
	}
}
