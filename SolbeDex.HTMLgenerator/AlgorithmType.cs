/*
 * Names the two kinds a carried-out algorithm reports itself as: audit or statistic.
 */
namespace SolbeDex.HTMLgenerator
{
    public enum AlgorithmType
    {
        Audit,
        Statistic
    }
}
