/*
 * Exposes what the viewer needs of one logged call: its row and detail texts, and lookups by
 * parameter name for array values and for In or Out buffer dumps. LogMessage implements it.
 */
using System.Windows.Forms;

namespace Agilent.TMFramework.InstrumentIO.Tracing
{
    /// <summary>
    /// One logged IO call as the viewer shows it.
    /// </summary>
    public interface IMessage
    {
        string TimeStamp { get; }
        string MessageSource { get; }
        string MethodName { get; }
        int ReturnCode { get; }
        bool IsMerged { get; }
        string ApiDetailTitle { get; }

        ListViewItem GetListViewItem();
        ListViewItem[] GetParamEntries();
        bool HasArrayParameter(string name);
        string[] GetArrayParameterValues(string name);
        bool IsBufferIn(string name);
        bool IsBufferOut(string name);
        string[] GetParamBufferValueList(string name, bool isOut);
    }
}
