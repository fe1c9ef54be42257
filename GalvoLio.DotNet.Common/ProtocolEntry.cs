namespace GalvoLio.DotNet.Common
{
    /// <summary>
    /// One line of a run's protocol, as the algorithms report it through IProgress.
    /// </summary>
    public class ProtocolEntry
    {
        public ProtocolLevel Level { get; set; }

        public string Message { get; set; }
    }
}
