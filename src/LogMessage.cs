/*
 * Wraps one Message element of a log. The constructor parses its attributes at once and keeps its
 * direct Param children as live XML elements, which every later query searches by their Name
 * attribute. Parameter rows, the detail title, array values and hex buffer dumps are all built
 * from those elements when asked for. Merge folds an abort or complete record into the message it
 * finishes: it overwrites the return code, copies parameter attributes across and marks the
 * message as merged.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Xml;

namespace Agilent.TMFramework.InstrumentIO.Tracing
{
    /// <summary>
    /// One record of the log: a Message element with its Param elements.
    /// </summary>
    public class LogMessage : IMessage
    {
        // Bytes shown on one line of a buffer dump.
        private const int BytesPerDumpLine = 16;

        private MessageType m_type;
        private string m_timeStamp;
        private string m_messageSource;
        private string m_methodName;
        private int m_returnCode;
        private string m_finishes;
        private bool m_isMerged;
        private List<XmlElement> m_parameters = new List<XmlElement>();

        internal LogMessage(XmlElement element)
        {
            // Parsed here so that a record that is not valid fails while the file is read.
            m_type = (MessageType)Enum.Parse(typeof(MessageType), element.GetAttribute("Type"));
            m_timeStamp = element.GetAttribute("TimeStamp");
            m_messageSource = element.GetAttribute("Source");
            m_methodName = element.GetAttribute("Method");
            // A missing or non-integer ReturnCode likewise throws, here from XmlConvert.
            m_returnCode = XmlConvert.ToInt32(element.GetAttribute("ReturnCode"));
            // MessageCollection.Merge uses this as the time stamp to look up the message that this
            // record finishes.
            m_finishes = element.GetAttribute("Finishes");
            // Only direct Param children are kept, in document order, which sets the order of the
            // title and of the parameter rows.
            foreach (XmlElement parameter in element.SelectNodes("Param"))
            {
                m_parameters.Add(parameter);
            }
        }

        #region Properties

        public MessageType Type
        {
            get { return m_type; }
        }

        public string TimeStamp
        {
            get { return m_timeStamp; }
        }

        public string MessageSource
        {
            get { return m_messageSource; }
        }

        public string MethodName
        {
            get { return m_methodName; }
        }

        public int ReturnCode
        {
            get { return m_returnCode; }
        }

        public bool IsMerged
        {
            // False until Merge has run on this message.
            get { return m_isMerged; }
        }

        /// <summary>
        /// Time stamp of the message that an abort or complete record finishes.
        /// </summary>
        internal string Finishes
        {
            get { return m_finishes; }
        }

        public string ApiDetailTitle
        {
            get
            {
                List<string> names = new List<string>();
                foreach (XmlElement parameter in m_parameters)
                {
                    names.Add(parameter.GetAttribute("Name"));
                }
                // For example, a method Open with parameters a and b gives "Open (a, b)", and a
                // method with no parameters gives "Open ()".
                return m_methodName + " (" + String.Join(", ", names.ToArray()) + ")";
            }
        }

        #endregion

        #region Methods

        public ListViewItem GetListViewItem()
        {
            // The time stamp comes first: the control places and finds rows by it.
            return new ListViewItem(new string[] {
                m_timeStamp, m_messageSource, m_methodName, m_returnCode.ToString() });
        }

        public ListViewItem[] GetParamEntries()
        {
            List<ListViewItem> entries = new List<ListViewItem>();
            foreach (XmlElement parameter in m_parameters)
            {
                // A Param with no Value attribute shows an empty value cell.
                entries.Add(new ListViewItem(new string[] {
                    parameter.GetAttribute("Name"), parameter.GetAttribute("Value") }));
            }
            return entries.ToArray();
        }

        public bool HasArrayParameter(string name)
        {
            return HasParameterAttribute(name, "Array");
        }

        public string[] GetArrayParameterValues(string name)
        {
            // The parameter must exist, because FindParameter returns null otherwise; an Array
            // value of "1;2;3" gives three entries.
            return FindParameter(name).GetAttribute("Array").Split(';');
        }

        public bool IsBufferIn(string name)
        {
            return HasParameterAttribute(name, "In");
        }

        public bool IsBufferOut(string name)
        {
            return HasParameterAttribute(name, "Out");
        }

        public string[] GetParamBufferValueList(string name, bool isOut)
        {
            // Each byte is two hex digits, and the dump covers hex.Length / 2 whole bytes, so an
            // odd last digit is not shown; a pair that is not hex makes Convert.ToByte throw.
            string hex = FindParameter(name).GetAttribute(isOut ? "Out" : "In");
            List<string> lines = new List<string>();
            // Offsets step by 16 bytes, and an empty buffer gives no lines.
            for (int offset = 0; offset < hex.Length / 2; offset += BytesPerDumpLine)
            {
                StringBuilder bytes = new StringBuilder();
                StringBuilder text = new StringBuilder();
                for (int i = offset; i < Math.Min(offset + BytesPerDumpLine, hex.Length / 2); i++)
                {
                    byte value = Convert.ToByte(hex.Substring(2 * i, 2), 16);
                    bytes.Append(value.ToString("X2")).Append(' ');
                    // Printable ASCII shows as itself; every other byte shows as a dot.
                    text.Append((value >= 0x20 && value < 0x7F) ? (char)value : '.');
                }
                // Trace: hex 48690A gives "0000  48 69 0A " padded to 48 characters, then a space
                // and "Hi."; a 17th byte would start a new line at offset 0010.
                lines.Add(offset.ToString("X4") + "  " + bytes.ToString().PadRight(3 * BytesPerDumpLine) + " " + text);
            }
            return lines.ToArray();
        }

        /// <summary>
        /// Takes the return code and the parameter values and buffers of an abort or complete
        /// record that finishes this message.
        /// </summary>
        internal void Merge(LogMessage record)
        {
            // The finishing record's code always replaces the one the call started with, whatever
            // its value.
            m_returnCode = record.m_returnCode;
            foreach (XmlElement recordParameter in record.m_parameters)
            {
                // Parameters are matched by Name; a record parameter that this message lacks is
                // appended and shows as a new row.
                XmlElement parameter = FindParameter(recordParameter.GetAttribute("Name"));
                if (parameter == null)
                {
                    m_parameters.Add(recordParameter);
                    continue;
                }
                foreach (XmlAttribute attribute in recordParameter.Attributes)
                {
                    // Record attributes overwrite same-named ones and the others stay, so an Out
                    // buffer from the completion joins an In buffer logged with the call.
                    parameter.SetAttribute(attribute.Name, attribute.Value);
                }
            }
            m_isMerged = true;
        }

        private XmlElement FindParameter(string name)
        {
            foreach (XmlElement parameter in m_parameters)
            {
                // If names repeat, the first matching Param wins; null is returned when none
                // matches.
                if (parameter.GetAttribute("Name") == name)
                    return parameter;
            }
            return null;
        }

        private bool HasParameterAttribute(string name, string attributeName)
        {
            XmlElement parameter = FindParameter(name);
            // An unknown name gives false rather than an exception, so the Has and Is queries can
            // be asked of any name.
            return parameter != null && parameter.HasAttribute(attributeName);
        }

        #endregion
    }
}
