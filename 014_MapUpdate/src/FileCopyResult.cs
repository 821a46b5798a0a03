/*
 * Result codes for a file copy: zero is success, failures negative.
 */
namespace MapUpdate
{
    public enum FileCopyResult
    {
        Success = 0,
        NoSDCard = -1,
        ConnectionError = -2,
        NotEnoughSpace = -3,
        UnknownError = -100
    }
}
