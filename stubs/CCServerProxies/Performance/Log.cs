// Replacement for the content server client's performance log: times the span between its
// construction and Dispose and writes it to the trace.
using System;
using System.Diagnostics;

namespace CCServerProxies.Performance
{
    public class Log : IDisposable
    {
        private readonly string m_name;
        private readonly string m_details;
        private readonly Stopwatch m_watch = Stopwatch.StartNew();

        public Log(string name, string details)
        {
            m_name = name;
            m_details = details;
        }

        public void Dispose()
        {
            Trace.WriteLine(string.Format("{0} {1}: {2} ms", m_name, m_details, m_watch.ElapsedMilliseconds));
        }
    }
}
