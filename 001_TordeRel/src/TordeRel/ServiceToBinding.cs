/*
 * Binds data read from a service: AwakeEx yields InitializationBehaviour.WaitAll over the base
 * AwakeEx and a GetService call that fills Source by SourceName. GetData then passes Source to the
 * overridable GetData(TService), whose base version throws NotImplementedException, so subclasses
 * override it.
 */
namespace TordeRel
{
    using System;
    using System.Collections;
    using UnityEngine;

    public class ServiceToBinding<TService, TData> : Binding<TData>
        where TService : class, IDependencyObject
    {
        [SerializeField] 
        string SourceName;
        [Injected]
        protected TService Source;

        protected override IEnumerable AwakeEx()
        {
            yield return InitializationBehaviour.WaitAll(
                base.AwakeEx(),
                GetService(out this.Source, SourceName, false, true, true));
        }

        protected override TData GetData()
        {
            return GetData(Source);
        }


        protected virtual TData GetData(TService source)
        {
            throw new NotImplementedException();
        }
    }
}
