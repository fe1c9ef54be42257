using System;
using System.Xml.Linq;
using System.Xml.XPath;
using GalvoLio.DotNet.Common;
using SolbeDex.Grafbat;
using SolbeDex.HTMLgenerator;

namespace SolbeDex.Algorithms.Statistic
{
    /// <summary>
    /// Implements methods that are used by Algorithms of Type Statistic
    /// </summary>
    public abstract class StatisticAlgorithm : Algorithm
    {
        public StatisticAlgorithm(XElement configuration, Document grafbatDocument, IProgress<ProtocolEntry> protocol)
        : base(configuration, grafbatDocument, protocol)
        {
        }

        /// <summary>
        /// Message used to write into the protocol
        /// </summary>
        public string Message
        {
            // XPathSelectElement returns null when Log/Message is missing, so reading Value then
            // throws a NullReferenceException rather than yielding an empty message.
            get { return Configuration.XPathSelectElement("Log/Message").Value; }
        }

        /// <summary>
        /// make a new protocol entry for algorithm
        /// </summary>
        public void MakeNewProtocolEntry()
        {
            // Every run appends a fresh entry, so repeated calls on one instance add several
            // entries instead of reusing the old one.
            ProtocolData.Add(new CarriedOutAlgorithm()
            {
                Name = this.Name, Algorithm = Configuration.Name.ToString(), Identifier = AlgorithmType.Statistic, ErrorLevel = Category.Message, CheckedElements = 0, Messages = new System.Collections.Generic.List<MessageEntry>()
            });
            // ProtocolIndex points at the entry just appended; later writes to CheckedElements and
            // Messages rely on it staying the last one added by this algorithm.
            ProtocolIndex = ProtocolData.Count - 1;
        }
    }
}
