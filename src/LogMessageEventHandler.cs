/*
 * Signature of LogReader's per-record event, carrying the parsed message.
 */
namespace Agilent.TMFramework.InstrumentIO.Tracing
{
    public delegate void LogMessageEventHandler(object source, LogMessageEventArgs args);
}
