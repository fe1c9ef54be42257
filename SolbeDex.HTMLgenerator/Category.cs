namespace SolbeDex.HTMLgenerator
{
    /// <summary>
    /// Weight of a carried out algorithm: audits report Error or Warning, statistics Message.
    /// </summary>
    public enum Category
    {
        Error,
        Warning,
        Message
    }
}
