namespace Agilent.TMFramework.InstrumentIO.Tracing
{
    /// <summary>
    /// Kind of a log record: a call, or the abort or completion of an earlier asynchronous call.
    /// </summary>
    public enum MessageType
    {
        NormalMessage,
        IOAbort,
        IOComplete
    }
}
