/*
 * Makes a UnityWebRequestAsyncOperation awaitable. GetAwaiter wraps the operation, and the awaiter
 * subscribes to its completed event to run the continuation that OnCompleted stored.
 */
using TordeRel;
using System;
using System.Runtime.CompilerServices;
using UnityEngine.Networking;

public class UnityWebRequestAwaiter : INotifyCompletion
{
    private UnityWebRequestAsyncOperation asyncOp;
    private Action continuation;

    public UnityWebRequestAwaiter(UnityWebRequestAsyncOperation asyncOp)
    {
        this.asyncOp = asyncOp;
        asyncOp.completed += OnRequestCompleted;
    }

    /// <summary>
    /// If the operation is already done, await continues at once without calling OnCompleted.
    /// </summary>
    public bool IsCompleted { get { return asyncOp.isDone; } }

    /// <summary>
    /// The awaited expression yields no value; results are read from the request itself.
    /// </summary>
    public void GetResult() { }

    public void OnCompleted(Action continuation)
    {
        this.continuation = continuation;
    }

    private void OnRequestCompleted(UnityEngine.AsyncOperation obj)
    {
        continuation.InvokeNullChecked();
    }
}

public static class UnityWebRequestAwaiterExtensions
{
    public static UnityWebRequestAwaiter GetAwaiter(this UnityWebRequestAsyncOperation asyncOp)
    {
        return new UnityWebRequestAwaiter(asyncOp);
    }
}
