using System;
using System.Windows.Forms;

namespace Agilent.TMFramework.InstrumentIO.Tracing
{
    /// <summary>
    /// The control fills in the selected message's time stamp; the handler fills in what to show.
    /// </summary>
    public class SelectedMessageIndexChangedEventArgs : EventArgs
    {
        public string inputTimeStampString;
        public string apiDetailTitle;
        public ListViewItem[] parameters;
    }
}
