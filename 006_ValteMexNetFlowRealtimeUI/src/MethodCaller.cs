/*
 * Holds a reflected method and a stored argument array, then invokes the method on a given target
 * and casts the return value to T.
 */
using System;
using System.Reflection;

namespace ValteMex.NetFlowRealtime.UI
{
    class MethodCaller
    {
        private object[] _parameters;
        private readonly object[] _emptyParams = new object[0];

        public MethodInfo Method {get;set;}

        public MethodCaller()
        {
            _parameters = _emptyParams;
        }

        public T Invoke<T>(object obj)
        {
            if(obj == null) throw new InvalidOperationException("object cannot be null");
            if(Method ==null) throw new InvalidOperationException("Method cannot be null");
            // Only the argument count is checked; wrong argument types surface from
            // MethodInfo.Invoke, and a result that doesn't fit T throws on the cast.
            if(this.Method.GetParameters().Length != _parameters.Length) throw new InvalidOperationException("Parameter mismatch");
            return (T)this.Method.Invoke(obj,_parameters);
        }

        internal void ClearParameters()
        {
            _parameters = _emptyParams;
        }

        internal void SetParameters(params object[] parameters)
        {
            _parameters = parameters;
        }
    }
}
