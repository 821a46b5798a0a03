using System;

namespace MapInfoAccess
{
    /// <summary>
    /// Thrown when a map's description cannot be opened or read; ErrorCode says which.
    /// </summary>
    public class FileProcessingException : Exception
    {
        private ErrorCode errorCode;

        public FileProcessingException(ErrorCode code)
            : base(code == ErrorCode.CannotOpen ? "The map description file cannot be opened." : "The map description file cannot be read.")
        {
            errorCode = code;
        }

        public ErrorCode ErrorCode
        {
            get { return errorCode; }
        }
    }
}
