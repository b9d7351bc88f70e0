using System;

namespace Agilent.TMFramework.InstrumentIO.Tracing
{
    /// <summary>
    /// The control fills in the message's time stamp and the parameter's name; the handler says
    /// what kind of data the parameter holds and fills in its lines.
    /// </summary>
    public class SelectedParameterIndexChangedEventArgs : EventArgs
    {
        public string inputTimeStampString;
        public string parameterName;
        public bool isInBuffer;
        public bool isOutBuffer;
        public bool isArrayData;
        public string[] arrayData;
        public string[] inBufferData;
        public string[] outBufferData;
    }
}
