/*
 * Wraps a native device object pointer and passes connect, create, write and close requests to
 * static Module1 functions, converting each boxed ValueType argument to UInt32 first. MUTWriteFile
 * splits the caller's buffer into 100000-byte pieces, each sent as its own native write.
 * Dispose(true) releases the wrapper through Destroy.
 */
using System;
using System.Runtime.InteropServices;

namespace MUTWrapper
{
    public partial class CMUTRubyWrapper : IDisposable
    {
        unsafe protected CMUTRuby * m_CMUTRuby;
        
        public unsafe UInt32 ConnectDevice()
        {
            unsafe
            {
                return Module1.ConnectByDeviceID(m_CMUTRuby);
            }
        }
        Conversion m_conversion;
        public unsafe UInt32 MUTCreateFile(string lpszFileName, ValueType dwDesiredAccess, ValueType dwShareMode, ValueType dwCreateionDisposition, ref UInt32 lphFile)
        {
            unsafe
            {
                return Module1.MUTCreateFile(m_CMUTRuby, m_conversion.ConvertStringToLPCWSTR(lpszFileName), Convert.ToUInt32(dwDesiredAccess), Convert.ToUInt32(dwShareMode), Convert.ToUInt32(dwCreateionDisposition), ref lphFile);
            }
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool MUTWriteFile(ValueType hFile, ref IntPtr pBuffer, ValueType NumberOfBytesToWrite, ValueType pNumberOfBytesWritten)
        {
            UInt32 i;
            // 0x186a0 is 100000 bytes per native call; a 250000-byte write becomes calls at
            // offsets 0, 100000 and 200000, the last sending 50000 bytes.
            UInt32 chunkSize = 0x186a0;
            bool ret = true;
            unsafe
            {
                byte * unsafePointer = (byte *)pBuffer.ToPointer();
                for (i = 0; i < Convert.ToUInt32(NumberOfBytesToWrite); i += chunkSize)
                {
                    // A full chunk is sent only when bytes remain past it, so for 200000 bytes the
                    // second pass (i = 100000) takes the else branch and sends the remaining
                    // 100000.
                    if (i + chunkSize < Convert.ToUInt32(NumberOfBytesToWrite))
                    {
                        if (Module1.MUTWriteFile(m_CMUTRuby, Convert.ToUInt32(hFile), unsafePointer + i, chunkSize, Convert.ToUInt32(pNumberOfBytesWritten)) == 0)
                        {
                            // A failed chunk does not stop the loop; later chunks are still sent
                            // and the result is false if any call returned 0. A zero length makes
                            // no calls and returns true.
                            ret = false;
                        }
                    }
                    else if (Module1.MUTWriteFile(m_CMUTRuby, Convert.ToUInt32(hFile), unsafePointer + i, Convert.ToUInt32(NumberOfBytesToWrite) - i, Convert.ToUInt32(pNumberOfBytesWritten)) == 0)
                    {
                        ret = false;
                    }
                }
            }
            return ret;
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool MUTCloseFile(ValueType hFile)
        {
            UInt32 ret;
            unsafe
            {
                ret = Module1.MUTCloseFile(m_CMUTRuby, Convert.ToUInt32(hFile));
            }
            // Only a native result of exactly 1 counts as success.
            if(ret == 0x1)
            {
                return true;
            }
            return false;
        }
        
        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                Destroy();
            }
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
