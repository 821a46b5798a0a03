/*
 * Exception that carries a MapEngine CoordinatesError value, exposed through Status, for
 * coordinate input errors.
 */
using System;
using MapEngine;

namespace MapSend.Search
{
    public class CoordInputException : Exception
    {
        private CoordinatesError errorVal;

        public CoordInputException(CoordinatesError errorVal)
        {
            this.errorVal = errorVal;
        }

        public CoordinatesError Status
        {
            get { return errorVal; }
        }
    }
}
