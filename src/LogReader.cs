using System.Xml;

namespace Agilent.TMFramework.InstrumentIO.Tracing
{
    /// <summary>
    /// Reads an IO Monitor log file (an IOMonitorLog element holding Message records) and hands
    /// on each record in file order.
    /// </summary>
    public class LogReader
    {
        public event LogMessageEventHandler LogMessageRead;

        public void LoadFromFile(string path)
        {
            XmlDocument document = new XmlDocument();
            document.Load(path);
            if (document.DocumentElement.Name != "IOMonitorLog")
                throw new XmlException("Not an IO Monitor log: " + path);

            foreach (XmlElement element in document.DocumentElement.SelectNodes("Message"))
            {
                LogMessage message = new LogMessage(element);
                if (LogMessageRead != null)
                    LogMessageRead(this, new LogMessageEventArgs(message));
            }
        }
    }
}
