using System;
using System.Runtime.Remoting.Messaging;

namespace DevLib.Utilities
{
    public static class AsyncResultExtensions
    {
        /// <summary>
        /// Ends the Func behind the result and returns its value, or rethrows what it threw.
        /// </summary>
        public static TResult GetFuncResult<TResult>(this IAsyncResult ar)
        {
            return ((Func<TResult>)((AsyncResult)ar).AsyncDelegate).EndInvoke(ar);
        }

        public static TResult GetFuncResult<T1, T2, TResult>(this IAsyncResult ar)
        {
            return ((Func<T1, T2, TResult>)((AsyncResult)ar).AsyncDelegate).EndInvoke(ar);
        }
    }

    public static class SimpleJson
    {
        public static string SerializeDynamic(object value)
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(value);
        }
    }
}
