/*
 * Holds the window and list sizes, the log file path, the clear-confirmation flag and which
 * message sources are shown, and stores them as attributes of one XML root element with a Source
 * child per source. The constructor fixes the file path and loads defaults. Read replaces the
 * defaults from the file, and Save writes the values back, creating the folder when needed. Values
 * pass to and from text through XmlConvert, so what Save writes is what Read parses. The sources
 * live in an OptionSources table looked up by name and filled through SetSource.
 */
using System;
using System.IO;
using System.Xml;

namespace Agilent.TMFramework.InstrumentIO.Tracing
{
    /// <summary>
    /// The viewer's settings, kept in one XML file per calling program in the user's
    /// application data folder.
    /// </summary>
    public class IOMonitorSettings
    {
        /// <summary>
        /// Full path of the settings file, fixed by the constructor; SetDefaults also takes the
        /// default log file's folder from it.
        /// </summary>
        private string m_filePath;
        private int m_mainFormWidth;
        private int m_mainFormHeight;
        private int m_messageListViewHeight;
        private int m_parameterListViewWidth;
        private string m_logFile;
        private bool m_confirmClear;
        /// <summary>
        /// Replaced by a new set on every SetDefaults call, which Read makes, so a set taken from
        /// Sources before Read does not hold the loaded values.
        /// </summary>
        private OptionSources m_sources;

        public IOMonitorSettings(CallingProgram callingProgram)
        {
            // For example, the IOMonitorControl program gets IOMonitorControl.xml in an IOMonitor
            // folder under the user's application data folder.
            string folder = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "IOMonitor");
            m_filePath = Path.Combine(folder, callingProgram.ToString() + ".xml");
            // The path must be set before this call, because the default log file is placed in the
            // same folder.
            SetDefaults();
        }

        #region Properties

        public int MainFormWidth
        {
            get { return m_mainFormWidth; }
            set { m_mainFormWidth = value; }
        }

        public int MainFormHeight
        {
            get { return m_mainFormHeight; }
            set { m_mainFormHeight = value; }
        }

        public int MessageListViewHeight
        {
            get { return m_messageListViewHeight; }
            set { m_messageListViewHeight = value; }
        }

        public int ParameterListViewWidth
        {
            get { return m_parameterListViewWidth; }
            set { m_parameterListViewWidth = value; }
        }

        public string LogFile
        {
            get { return m_logFile; }
            set { m_logFile = value; }
        }

        public bool ConfirmClear
        {
            get { return m_confirmClear; }
            set { m_confirmClear = value; }
        }

        public OptionSources Sources
        {
            get { return m_sources; }
        }

        #endregion

        /// <summary>
        /// Reads the settings file; a missing or unreadable file leaves the defaults.
        /// </summary>
        public void Read()
        {
            // Defaults come first, so a missing file leaves them in place, and sources that the
            // file does not list keep their default Display value.
            SetDefaults();
            if (!File.Exists(m_filePath))
                return;
            try
            {
                XmlDocument document = new XmlDocument();
                document.Load(m_filePath);
                XmlElement root = document.DocumentElement;
                // GetAttribute gives an empty string for an absent attribute, and
                // XmlConvert.ToInt32 rejects it, so any missing or non-numeric size ends in the
                // catch below.
                m_mainFormWidth = XmlConvert.ToInt32(root.GetAttribute("MainFormWidth"));
                m_mainFormHeight = XmlConvert.ToInt32(root.GetAttribute("MainFormHeight"));
                m_messageListViewHeight = XmlConvert.ToInt32(root.GetAttribute("MessageListViewHeight"));
                m_parameterListViewWidth = XmlConvert.ToInt32(root.GetAttribute("ParameterListViewWidth"));
                // An absent LogFile attribute reads as an empty string, not the default path.
                m_logFile = root.GetAttribute("LogFile");
                m_confirmClear = XmlConvert.ToBoolean(root.GetAttribute("ConfirmClear"));
                // Only Source elements directly under the root are read; a name already held
                // updates that row, and any other name adds a row.
                foreach (XmlElement source in root.SelectNodes("Source"))
                {
                    SetSource(source.GetAttribute("Name"), XmlConvert.ToBoolean(source.GetAttribute("Display")));
                }
                m_sources.AcceptChanges();
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.WriteLine(e.Message);
                // One bad value discards everything read so far, sources included, and the
                // settings fall back to their defaults as a whole.
                SetDefaults();
            }
        }

        public void Save()
        {
            XmlDocument document = new XmlDocument();
            XmlElement root = document.CreateElement("IOMonitorSettings");
            document.AppendChild(root);
            root.SetAttribute("MainFormWidth", XmlConvert.ToString(m_mainFormWidth));
            root.SetAttribute("MainFormHeight", XmlConvert.ToString(m_mainFormHeight));
            root.SetAttribute("MessageListViewHeight", XmlConvert.ToString(m_messageListViewHeight));
            root.SetAttribute("ParameterListViewWidth", XmlConvert.ToString(m_parameterListViewWidth));
            root.SetAttribute("LogFile", m_logFile);
            root.SetAttribute("ConfirmClear", XmlConvert.ToString(m_confirmClear));
            // Rows are written in table order, default sources included, so the next Read sees
            // every source.
            foreach (OptionSources.SourcesRow row in m_sources.Sources.Rows)
            {
                XmlElement source = document.CreateElement("Source");
                source.SetAttribute("Name", row.Source);
                source.SetAttribute("Display", XmlConvert.ToString(row.Display));
                root.AppendChild(source);
            }
            // Creates the IOMonitor folder on the first save and does nothing when it already
            // exists; errors here or in the save are not caught and reach the caller.
            Directory.CreateDirectory(Path.GetDirectoryName(m_filePath));
            document.Save(m_filePath);
        }

        private void SetDefaults()
        {
            m_mainFormWidth = 800;
            m_mainFormHeight = 600;
            m_messageListViewHeight = 250;
            m_parameterListViewWidth = 300;
            // The default log file is IOMonitor.xml beside the settings file.
            m_logFile = Path.Combine(Path.GetDirectoryName(m_filePath), "IOMonitor.xml");
            m_confirmClear = true;
            m_sources = new OptionSources();
            // These names are the ones the context help matches.
            SetSource("Agilent VISA", true);
            SetSource("Agilent VisaCom", true);
            SetSource("Agilent SICL Top", true);
            SetSource("Agilent SICL Bottom", true);
            m_sources.AcceptChanges();
        }

        private void SetSource(string source, bool display)
        {
            // A name is held once: a repeated name only changes that row's Display value.
            OptionSources.SourcesRow row = m_sources.Sources.FindBySource(source);
            if (row == null)
                m_sources.Sources.Rows.Add(source, display);
            else
                row.Display = display;
        }
    }
}
