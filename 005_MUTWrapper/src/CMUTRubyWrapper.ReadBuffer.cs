using System;
using System.Runtime.InteropServices;

namespace MUTWrapper
{
    public partial class CMUTRubyWrapper
    {
        // Buffer handed out by MUTReadFile when the caller passes none; freed by Destroy.
        IntPtr m_readBuffer = IntPtr.Zero;
        int m_readBufferSize;

        public unsafe CMUTRubyWrapper()
        {
            m_CMUTRuby = Module1.CreateCMUTRuby();
            m_conversion = new Conversion();
        }

        /// <summary>
        /// Releases the native link and the read buffer; later calls do nothing.
        /// </summary>
        public unsafe void Destroy()
        {
            if (m_CMUTRuby != null)
            {
                Module1.DeleteCMUTRuby(m_CMUTRuby);
                m_CMUTRuby = null;
            }
            if (m_readBuffer != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(m_readBuffer);
                m_readBuffer = IntPtr.Zero;
                m_readBufferSize = 0;
            }
        }

        /// <summary>
        /// Reads up to NumberOfBytesToRead bytes into pBuffer; 0 bytes read is the end of the
        /// file. A zero pBuffer gets memory owned by this wrapper, valid until the next such read
        /// or Destroy.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool MUTReadFile(ValueType hFile, ref IntPtr pBuffer, ValueType NumberOfBytesToRead, ref UInt32 pNumberOfBytesRead)
        {
            int size = Convert.ToInt32(NumberOfBytesToRead);
            if (pBuffer == IntPtr.Zero)
            {
                if (m_readBufferSize < size)
                {
                    if (m_readBuffer != IntPtr.Zero)
                    {
                        Marshal.FreeHGlobal(m_readBuffer);
                    }
                    m_readBuffer = Marshal.AllocHGlobal(size);
                    m_readBufferSize = size;
                }
                pBuffer = m_readBuffer;
            }
            return Module1.MUTReadFile(m_CMUTRuby, Convert.ToUInt32(hFile), pBuffer.ToPointer(), (UInt32)size, ref pNumberOfBytesRead) != 0;
        }
    }
}
