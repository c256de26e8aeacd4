/*
 * Enumerates status levels; None is the default value, zero.
 */
namespace LanraVik
{
    public enum StatusLevelType
    {
        None,
        PreviewOk,
        Warning,
        Error,
        Success
    }
}
