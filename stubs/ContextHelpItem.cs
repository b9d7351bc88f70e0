// Stand-in for the IO Libraries' shared ApplicationUtilities library, which is not available.
// See README.md.
namespace Agilent.TMFramework.Connectivity.ApplicationUtilities
{
    /// <summary>
    /// Where the context help of one message source is: the help file, and the topic name
    /// around a method name.
    /// </summary>
    public class ContextHelpItem
    {
        private string m_topicPrefix;
        private string m_topicSuffix;
        private string m_filePath;

        public ContextHelpItem(string source, string topicPrefix, string topicSuffix, string filePath)
        {
            m_topicPrefix = topicPrefix;
            m_topicSuffix = topicSuffix;
            m_filePath = filePath;
        }

        public string TopicPrefix
        {
            get { return m_topicPrefix; }
        }

        public string TopicSuffix
        {
            get { return m_topicSuffix; }
        }

        public string FilePath
        {
            get { return m_filePath; }
        }
    }
}
