namespace Agilent.TMFramework.InstrumentIO.Tracing
{
    /// <summary>
    /// A message read from the log, with whether its source is shown in the list.
    /// </summary>
    public class CapturedMessage
    {
        private IMessage m_message;
        private bool m_isDisplayed;

        public CapturedMessage(IMessage message, bool isDisplayed)
        {
            m_message = message;
            m_isDisplayed = isDisplayed;
        }

        public IMessage Message
        {
            get { return m_message; }
        }

        public bool IsDisplayed
        {
            get { return m_isDisplayed; }
            set { m_isDisplayed = value; }
        }
    }
}
