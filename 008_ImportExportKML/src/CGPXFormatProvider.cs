using System;
using System.Globalization;

namespace ImportExportKML
{
    // Class to enforce usage of invariant culture for number parsing
    public class CGPXFormatProvider : IFormatProvider 
    {
        public object GetFormat (Type formatType) 
        {
            // Any format request gets invariant number info, so a '.' decimal point parses and
            // prints the same on every machine culture.
            return NumberFormatInfo.InvariantInfo;
        }
    }
}
