/*
 * Wraps a native PolylineBreakerImpl pointer, passes Clear to native code, and releases the object
 * through ReleaseUnmanaged when disposed or finalized.
 */
using System;
using System.Runtime.InteropServices;

namespace MapEngine
{
    public partial class PolylineBreaker: IDisposable
    {
        private unsafe PolylineBreakerImpl* impl;

        ~PolylineBreaker()
        {
            Dispose(false);
        }

        private void DisposeManaged()
        {
            this.ReleaseUnmanaged();
        }

        /// <summary>
        /// Passes impl to PolylineBreakerImpl_Clear without a null check.
        /// </summary>
        public unsafe void Clear()
        {
            Module1.PolylineBreakerImpl_Clear(this.impl);
        }
        #region IDisposable Members
        /// <summary>
        /// Both paths reach ReleaseUnmanaged; Dispose then suppresses the finalizer, so the garbage
        /// collector does not repeat the release.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                this.DisposeManaged();
            }
            else
            {
                this.ReleaseUnmanaged();
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
