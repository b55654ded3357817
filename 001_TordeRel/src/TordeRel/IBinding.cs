using System;

namespace TordeRel
{
	public interface IBinding
	{
		bool IsChanging { get; }

		bool IsBound { get; }
	}


	public interface IBinding<TData> : IBinding
	{
		TData Data { get; }

		event OnBindingDataChanged<TData> DataChanged;
	}


	public delegate void OnBindingDataChanged<TData>(TData before, TData after);


	public static class Binding
	{
		public enum Data
		{
			Current,
			Previous,
		}

		// Picks per binding which data IBinding.Data returns; null means the current data.
		public static Func<IBinding, Data> CheckDataToReturn;
	}
}
