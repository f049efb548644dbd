/*
 * Declares two enums: received/sent direction, and status values starting with COMPLETE at zero.
 */
namespace TPMSupport
{
    public enum EDirection
    {
        RECV,
        SENT
    }

    public enum EStatus
    {
        COMPLETE = 0,
        IN_PROGRESS,
        BAD_COMMAND,
        BAD_DATA,
        DISABLED,
        CANNOT_PERFORM,
        NOT_IMPLEMENTED
    }
}
