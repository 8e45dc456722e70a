/*
 * Result codes for a device exchange, where zero means success.
 */
namespace GarraFen
{
    public enum ErrorState
    {
        Success = 0,
        NoDevice = 1,
        Timeout = 2,
        PacketNoErr = 3
    }
}
