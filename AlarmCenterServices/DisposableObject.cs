using System;

namespace AlarmCenter.Services
{
    /// <summary>
    /// Dispose pattern: Dispose() calls Dispose(true) once, the finalizer calls Dispose(false).
    /// </summary>
    public abstract class DisposableObject : IDisposable
    {
        ~DisposableObject()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }
    }
}
