using System;
using System.Runtime.InteropServices;

namespace MUTWrapper
{
    /// <summary>
    /// Managed strings as the native wide strings the link takes.
    /// </summary>
    public class Conversion
    {
        // The last string converted; it stays valid until the next conversion.
        IntPtr m_string = IntPtr.Zero;

        ~Conversion()
        {
            Marshal.FreeHGlobal(m_string);
        }

        public unsafe UInt16* ConvertStringToLPCWSTR(string str)
        {
            Marshal.FreeHGlobal(m_string);
            m_string = Marshal.StringToHGlobalUni(str);
            return (UInt16*)m_string.ToPointer();
        }
    }
}
