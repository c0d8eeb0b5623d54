/*
 * Holds a data value, a start time and a limit, all set once by the constructor; no member reads
 * them.
 */
using System;

namespace ValteMex.NetFlowRealtime.UI
{
   class NetFlowQueryData<T>
   {
      public NetFlowQueryData(T data, DateTime startTime, int limit)
      {
         this._data = data;
         this._startTime = startTime;
         this._limit = limit;
      }

      private T _data;
      private readonly DateTime _startTime;
      private readonly int _limit;
   }
}
