using System;
using System.Collections;
using System.Collections.Generic;

namespace Agilent.TMFramework.InstrumentIO.Tracing
{
    /// <summary>
    /// The messages read from the log, hidden ones included, in time-stamp order. The list rows
    /// are the displayed messages in this order, so row N is the N-th displayed message.
    /// </summary>
    public class MessageCollection : IEnumerable
    {
        private List<CapturedMessage> m_messages = new List<CapturedMessage>();

        // The settings hold nothing that the collection applies; the form's call passes them.
        public MessageCollection(IOMonitorSettings settings)
        {
        }

        public int Count
        {
            get { return m_messages.Count; }
        }

        public CapturedMessage this[int index]
        {
            get { return m_messages[index]; }
        }

        public IEnumerator GetEnumerator()
        {
            return m_messages.GetEnumerator();
        }

        public void Clear()
        {
            m_messages.Clear();
        }

        /// <summary>
        /// Inserts the message at its time-stamp place and returns that index, or -1, leaving
        /// it out, when a message with the same time stamp is already held.
        /// </summary>
        public int AddInOrder(CapturedMessage message)
        {
            int index = Search(message.Message.TimeStamp);
            if (index >= 0)
                return -1;
            m_messages.Insert(~index, message);
            return ~index;
        }

        public int FindMessage(string timeStamp)
        {
            int index = Search(timeStamp);
            return (index >= 0) ? index : -1;
        }

        /// <summary>
        /// Merges an abort or complete record into the message it finishes. Returns that
        /// message's index, or -1 and null when it is not held.
        /// </summary>
        public int Merge(LogMessage record, out IMessage updated)
        {
            updated = null;
            int index = FindMessage(record.Finishes);
            if (index < 0)
                return -1;
            LogMessage message = (LogMessage)m_messages[index].Message;
            message.Merge(record);
            updated = message;
            return index;
        }

        /// <summary>
        /// The message shown in list row rowIndex: the rowIndex-th displayed message.
        /// </summary>
        public CapturedMessage GetDisplayedMessage(int rowIndex)
        {
            foreach (CapturedMessage message in m_messages)
            {
                if (message.IsDisplayed && rowIndex-- == 0)
                    return message;
            }
            throw new ArgumentOutOfRangeException("rowIndex");
        }

        // Binary search by time stamp, which sorts as text: the index when found, else the
        // complement of the place to insert at.
        private int Search(string timeStamp)
        {
            int low = 0;
            int high = m_messages.Count - 1;
            while (low <= high)
            {
                int middle = (low + high) / 2;
                int order = String.CompareOrdinal(m_messages[middle].Message.TimeStamp, timeStamp);
                if (order == 0)
                    return middle;
                if (order < 0)
                    low = middle + 1;
                else
                    high = middle - 1;
            }
            return ~low;
        }
    }
}
