/*
 * Fixed English texts for the viewer's title, dialogs, status messages and about box, kept as
 * constants. DlgMsgOpenFileFilter uses the file dialog's description|pattern pairs. FileLoad,
 * FileDisplayed and FileDisplayedError end in a space so that a file name can follow.
 * AboutBoxTitle and AboutBoxIoLibrariesVersion each take one argument.
 */
namespace Agilent.TMFramework.InstrumentIO.Tracing
{
    /// <summary>
    /// Texts shown by the viewer. A {0} is filled in with string.Format.
    /// </summary>
    public class IOMonitorStrings
    {
        public const string IOMonitorViewerTitle = "IO Monitor Viewer";
        public const string DlgMsgOpenFileFilter = "IO Monitor logs (*.xml)|*.xml|All files (*.*)|*.*";
        public const string DlgMsgOpenLogFile = "Open Log File";
        public const string DlgMsgClearAreYouSure = "Clear all messages from the display?";
        public const string FileLoad = "Loading ";
        public const string FileDisplayed = "Displayed ";
        public const string FileDisplayedError = "Could not display ";
        public const string LogErrorDialogMessage = "The file could not be read as an IO Monitor log.";
        public const string HelpTitle = "IO Monitor Viewer Help";
        public const string AboutBoxTitle = "About {0}";
        public const string AboutBoxIoLibrariesVersion = "IO Libraries Suite version {0}";
        public const string AboutBox2Desc = "Shows logs of instrument IO calls: VISA, VISA COM and SICL messages.";
    }
}
