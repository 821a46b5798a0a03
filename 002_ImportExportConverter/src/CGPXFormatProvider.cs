/*
 * Supplies invariant-culture number formatting, so coordinates parse with a dot decimal separator.
 */
using System;
using System.Globalization;

namespace ImportExportConverter
{
    internal class CGPXFormatProvider : IFormatProvider
    {
        public object GetFormat(Type formatType)
        {
            return NumberFormatInfo.InvariantInfo;
        }
    }

}
