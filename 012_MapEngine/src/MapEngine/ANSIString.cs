using System;
using System.Runtime.InteropServices;    

namespace MapEngine
{
   internal class  ANSIString: IDisposable   
   { 
       private IntPtr hGlobal;  // ptr to the not managed C-like string. 

       public ANSIString(string str) 
       {
           // Allocates unmanaged memory that only StrCleanup frees.
           hGlobal = Marshal.StringToHGlobalAnsi(str);
       }

       // Default dtor: for use in finalizer 
       ~ ANSIString() 
       {
           Dispose(false);   // false - dtor
       }

       // clean up unmanaged resources 
       private void Cleanup() 
       {
           StrCleanup();
       }

       // clean up unmanaged resources 
       private void StrCleanup() 
       {
           if (hGlobal != IntPtr.Zero)
             Marshal.FreeHGlobal(hGlobal);

           // Zeroing the handle makes a second Dispose or the finalizer a no-op, so memory is
           // never freed twice.
           hGlobal = IntPtr.Zero;
       }

       public static unsafe implicit operator sbyte*(ANSIString str)
       {
           return (sbyte*)str.hGlobal;
       }

       public static ANSIString Convert(String str) 
       {
           return new ANSIString(str);
       }


        /// <summary>
        /// Both branches free the same unmanaged buffer; there are no managed resources to release.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if ( disposing)
            {
                Cleanup();
            }
            else
            {
                // Something went wrong, explicit dtor is not called.
                StrCleanup();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            // Cleanup is already done, so the finalizer need not run.
            GC.SuppressFinalize(this);
        }
    } 
}
