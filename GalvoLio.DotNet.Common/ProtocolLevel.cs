namespace GalvoLio.DotNet.Common
{
    /// <summary>
    /// Weight of a protocol entry.
    /// </summary>
    public enum ProtocolLevel
    {
        Undefined,
        Information,
        Warning,
        Error,
        User
    }
}
