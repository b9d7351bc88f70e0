namespace Agilent.TMFramework.InstrumentIO.Tracing
{
    /// <summary>
    /// The program that owns a settings file; each one keeps its own.
    /// </summary>
    public enum CallingProgram
    {
        IOMonitorControl
    }
}
