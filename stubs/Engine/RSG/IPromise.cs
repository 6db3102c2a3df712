// Stand-in for the RSG promise interfaces used by the Proyecto26 REST client (the library is not
// here): Then(onResolved, onRejected) and Catch(onRejected).
using System;

namespace RSG
{
    public interface IPromise
    {
        IPromise Then(Action onResolved);
        IPromise Then(Action onResolved, Action<Exception> onRejected);
        IPromise Catch(Action<Exception> onRejected);
    }

    public interface IPromise<PromisedT>
    {
        IPromise Then(Action<PromisedT> onResolved);
        IPromise Then(Action<PromisedT> onResolved, Action<Exception> onRejected);
        IPromise<PromisedT> Catch(Action<Exception> onRejected);
    }
}
