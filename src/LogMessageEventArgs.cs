/*
 * Event data that LogReader raises once per Message element, in file order, so each handler
 * receives that element's parsed LogMessage.
 */
using System;

namespace Agilent.TMFramework.InstrumentIO.Tracing
{
    /// <summary>
    /// Carries one record read by LogReader.
    /// </summary>
    public class LogMessageEventArgs : EventArgs
    {
        /// <summary>
        /// Assigned only in the constructor and exposed without a setter, so no handler can replace
        /// the record.
        /// </summary>
        private LogMessage m_message;

        public LogMessageEventArgs(LogMessage message)
        {
            m_message = message;
        }

        public LogMessage Message
        {
            get { return m_message; }
        }
    }
}
