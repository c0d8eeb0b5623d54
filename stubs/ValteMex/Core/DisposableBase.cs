// Stand-in for ValteMex.Common.DisposableBase: the dispose pattern base class the parts derive from.
using System;

namespace ValteMex.Common
{
    public abstract class DisposableBase : IDisposable
    {
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }

        ~DisposableBase()
        {
            Dispose(false);
        }
    }
}
