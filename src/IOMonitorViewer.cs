/*
 * Runs a Windows Forms viewer that loads a saved I/O trace log, lists its messages and, on
 * request, shows each one's parameters, buffers and array data. Main names the GUI thread, hooks
 * last-chance exception handlers and runs the form. The constructor reads IOMonitorSettings first,
 * so the control and the MessageCollection are both built from that one instance. Opening a file
 * clears the display; a LogReader then raises LogMessageRead, and reader_LogMessageRead either
 * inserts a message in order or merges an abort or completion record into an earlier one.
 * Selections in the control are resolved back to stored messages by their timestamp string, and
 * the form size is saved to the settings on closing.
 */
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Printing;
using System.Threading;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Agilent.TMFramework.InternalUtils.WinForms;
using Agilent.TMFramework.Connectivity;
using Agilent.TMFramework.Connectivity.ApplicationUtilities;

namespace Agilent.TMFramework.InstrumentIO.Tracing
{
    /// <summary>
    /// Main window that owns the settings and the message collection, which every handler below
    /// reads or changes.
    /// </summary>
    public class IOMonitorViewer : System.Windows.Forms.Form
    {
        /// <summary>
        /// One instance is passed to the control through SetIOSettings and to the
        /// MessageCollection, so both see the same values; ioMonitor_Closing saves it.
        /// </summary>
        private IOMonitorSettings m_settings;
        /// <summary>
        /// Holds every message read from the current file, including those from sources set to
        /// hidden; each entry carries an IsDisplayed flag that ShowOptionsDialog can change later.
        /// </summary>
        private MessageCollection m_messageCollection;
        /// <summary>
        /// Where the options dialog sat when last closed, reused the next time it opens; until then
        /// it is the default Point (0,0).
        /// </summary>
        private Point m_optionsDialogLocation;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.MainMenu mnuMain;
        private System.Windows.Forms.MenuItem mnuFile;
        private System.Windows.Forms.MenuItem mnuFileOpen;
        private System.Windows.Forms.MenuItem mnuFileSeparator1;
        private System.Windows.Forms.MenuItem mnuFilePrint;
        private System.Windows.Forms.MenuItem mnuFileSeparator3;
        private System.Windows.Forms.MenuItem mnuFileExit;
        private System.Windows.Forms.MenuItem mnuView;
        private System.Windows.Forms.MenuItem mnuViewClearDisplay;
        private System.Windows.Forms.MenuItem mnuTools;
        private System.Windows.Forms.MenuItem mnuToolsOptions;
        private System.Windows.Forms.MenuItem mnuHelp;
        private System.Windows.Forms.MenuItem mnuHelpIoMonitor;
        private System.Windows.Forms.MenuItem mnuHelpVisa;
        private System.Windows.Forms.MenuItem mnuHelpVisaCom;
        private System.Windows.Forms.MenuItem mnuHelpSicl;
        private System.Windows.Forms.MenuItem mnuHelpSeparator;
        private System.Windows.Forms.MenuItem mnuHelpAbout;
        private System.Windows.Forms.StatusBar statusbar;
        private IOMonitorControl m_ioMonitorControl;
        private System.Windows.Forms.ToolStripContainer toolStripContainer1;
        private System.Windows.Forms.ToolStrip tsMain;
        private System.Windows.Forms.ToolStripButton tsbOpenLogFile;
        private System.Windows.Forms.ToolStripButton tsbPrint;
        private System.Windows.Forms.ToolStripSeparator tss2;
        private System.Windows.Forms.ToolStripButton tsbClearDisplay;
        private System.Windows.Forms.ToolStripButton tsbOptions;

        #region Win32 API stuff
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        internal static extern int FindWindow(string lpClassName, string lpWindowName);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        internal static extern int GetLastActivePopup(int hwndOwner);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        internal static extern int BringWindowToTop(int hwnd);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        internal static extern int OpenIcon(int hwnd);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        internal static extern int IsIconic(int hwnd);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        internal static extern int ShowWindow(int hwnd, int nCmdShow);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        internal static extern int SetForegroundWindow(int hwnd);
        #endregion

        /// <summary>
        /// Windows Forms needs the UI thread in a single-threaded apartment.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // So the custom trace listener that implements thread
            // ID logging can output a name instead of an int.  Note
            // that this should be done *before* instantiating the
            // form, because that spawns an extra thread.
            Thread.CurrentThread.Name = "GUI";

            // Set up a last-chance exception handler to prevent the
            // "debugger" error from showing up
            IOMonitorExceptionHandler handler = new IOMonitorExceptionHandler();
            // Both handlers are attached before Application.Run. The domain event sees exceptions
            // from any thread, while Application.ThreadException covers exceptions thrown out of
            // Windows Forms event handlers on the UI thread.
            AppDomain domain = AppDomain.CurrentDomain;
            domain.UnhandledException +=
                new UnhandledExceptionEventHandler(handler.UnhandledExceptionHandler);
            Application.ThreadException +=
                new ThreadExceptionEventHandler(handler.ThreadExceptionHandler);

            // start the GUI
            System.Windows.Forms.Application.Run(new IOMonitorViewer());
        }

        /// <summary>
        /// Root folder for the .chm help files, read from IoRegistry in the constructor and used by
        /// both help paths.
        /// </summary>
        private string m_helpPath = String.Empty;
        /// <summary>
        /// Cache for GetIOLSVersionString; an empty value means "not read yet", so an empty
        /// registry result is looked up again on the next call.
        /// </summary>
        private string _iolsVersion = String.Empty;

        public IOMonitorViewer()
        {
            // To get correct log-to-file enabled state we need to read
            // settings before showing the form
            m_settings = new IOMonitorSettings(CallingProgram.IOMonitorControl);
            m_settings.Read();

            // Creates m_ioMonitorControl, so it must run before SetIOSettings. Setting Width and
            // Height afterwards overrides the size the designer resources applied.
            InitializeComponent();
            this.Width = m_settings.MainFormWidth;
            this.Height = m_settings.MainFormHeight;

            // The settings are handed over before the control's Load event fires, so
            // ioMonitorControl_Load can apply them.
            m_ioMonitorControl.SetIOSettings(m_settings);

            m_messageCollection = new MessageCollection(m_settings);

            m_helpPath = IoRegistry.IolsInstallDir;
        }

        /// <summary>
        /// Fires when the control first loads; ApplySettings depends on SetIOSettings having
        /// already run in the constructor.
        /// </summary>
        private void ioMonitorControl_Load(object sender, System.EventArgs e)
        {
            m_ioMonitorControl.ApplySettings();
        }

        /// <summary>
        /// Fills the event args so the control can show the detail title and the parameter list for
        /// the selected row. Rows are matched to stored messages by their input timestamp string;
        /// when nothing matches, the args are left as they came.
        /// </summary>
        private void m_ioMonitorControl_SelectedMessageChanged(
            object source, SelectedMessageIndexChangedEventArgs args)
        {
            int foundIndex = m_messageCollection.FindMessage(args.inputTimeStampString);
            if (foundIndex >= 0)
            {
                args.apiDetailTitle = m_messageCollection[foundIndex].Message.ApiDetailTitle;
                args.parameters = m_messageCollection[foundIndex].Message.GetParamEntries();
            }
        }

        /// <summary>
        /// Tells the control how to show the selected parameter. All three flags are reset first so
        /// values from an earlier selection don't carry over. An array parameter returns early,
        /// which leaves both buffer flags false. A parameter that is both in and out gets both
        /// lists; the bool argument is false for the input side and true for the output side.
        /// </summary>
        private void m_ioMonitorControl_SelectedParameterChanged(
            object source, SelectedParameterIndexChangedEventArgs args)
        {
            int foundIndex = m_messageCollection.FindMessage(args.inputTimeStampString);
            if (foundIndex >= 0)
            {
                IMessage msg = m_messageCollection[foundIndex].Message;
                args.isInBuffer = false;
                args.isOutBuffer = false;
                args.isArrayData = false;

                if (msg.HasArrayParameter(args.parameterName))
                {
                    args.isArrayData = true;
                    args.arrayData = msg.GetArrayParameterValues(args.parameterName);
                    return;
                }

                if (msg.IsBufferIn(args.parameterName))
                {
                    args.inBufferData = msg.GetParamBufferValueList(args.parameterName, false);
                    args.isInBuffer = true;
                }
                if (msg.IsBufferOut(args.parameterName))
                {
                    args.outBufferData = msg.GetParamBufferValueList(args.parameterName, true);
                    args.isOutBuffer = true;
                }
            }
        }

        /// <summary>
        /// Called by the LogReader for the messages it reads. Normal messages are always stored,
        /// but a row is added only when their source is marked for display. IOAbort and IOComplete
        /// records are merged into an earlier message, and that message's rebuilt row is sent to
        /// the control.
        /// </summary>
        void reader_LogMessageRead(object source, LogMessageEventArgs args)
        {
            if (args.Message.Type == MessageType.NormalMessage)
            {
                OptionSources.SourcesRow row = m_settings.Sources.Sources.FindBySource(args.Message.MessageSource);
                // A source missing from the options table gets null here, so its messages are
                // stored hidden rather than dropped.
                bool display = (row != null) ? row.Display : false;

                CapturedMessage msg = new CapturedMessage(args.Message, display);
                // A result of -1 skips the display step entirely. Otherwise the message is kept
                // even when hidden, so a later options change can show it.
                int foundIndex = m_messageCollection.AddInOrder(msg);
                if (foundIndex != -1)
                {
                    if (display)
                    {
                        ListViewItem lvItem = args.Message.GetListViewItem();
                        // Any nonzero ReturnCode is passed to the control as the error flag.
                        m_ioMonitorControl.InsertIntoListView(lvItem, (args.Message.ReturnCode != 0), args.Message.IsMerged);
                    }
                }
            }
            else if (args.Message.Type == MessageType.IOAbort || args.Message.Type == MessageType.IOComplete)
            {
                IMessage updatedMessage = null;
                int foundIndex = m_messageCollection.Merge(args.Message, out updatedMessage);

                // The index only gates the refresh: with 5 stored messages, an index of -1 or 5
                // leaves the list unchanged. A refreshed row is always marked as merged.
                if (updatedMessage != null && m_messageCollection.Count > 0 &&
                    foundIndex >= 0 && foundIndex < m_messageCollection.Count)
                {
                    ListViewItem lvItem = updatedMessage.GetListViewItem();
                    m_ioMonitorControl.UpdateListViewAt(lvItem,
                        (args.Message.ReturnCode != 0), true);
                }
            }
        }

        /// <summary>
        /// Handles F1 on both the form and the control. Setting Handled first keeps the request
        /// from bubbling to parent controls. With nothing selected, nothing happens. Otherwise the
        /// first selected row's message source is lowercased and tested by substring, and the first
        /// match picks the help file under m_helpPath.
        /// </summary>
        public void ioMonitor_HelpRequested(Object sender,
                                            System.Windows.Forms.HelpEventArgs hlpevent)
        {
            hlpevent.Handled = true;
            int firstSelectedRowIndex = m_ioMonitorControl.GetFirstIndexOfSelectedItems();
            if (firstSelectedRowIndex >= 0)
            {
                // Rows are the displayed messages only, so the row maps to the N-th displayed one.
                IMessage selectedMessage = m_messageCollection.GetDisplayedMessage(firstSelectedRowIndex).Message;
                ContextHelpItem helpItem = null;
                // Order matters here. A source whose lowercase text contains "agilent visacom"
                // also contains "agilent visa", so testing "visacom" first keeps such sources out
                // of the next branch.
                if (selectedMessage.MessageSource.ToLower().Contains("visacom"))
                {
                    helpItem = new ContextHelpItem("VisaCom", "VisaCom", ".htm", m_helpPath + "\\VISACOM.chm");
                }
                else if (selectedMessage.MessageSource.ToLower().Contains("agilent visa"))
                {
                    helpItem = new ContextHelpItem("Agilent VISA", "Agilent VISA", ".htm", m_helpPath + "\\visa.chm");
                }
                else if (selectedMessage.MessageSource.ToLower().Contains("sicl top"))
                {
                    helpItem = new ContextHelpItem("Agilent SICL top", "SICL", ".htm", m_helpPath + "\\sicl.chm");
                }
                else if (selectedMessage.MessageSource.ToLower().Contains("sicl bottom"))
                {
                    helpItem = new ContextHelpItem("Agilent SICL Bottom", "SICL", ".htm", m_helpPath + "\\sicl.chm");
                }

                if (helpItem != null)
                {
                    // The topic is the item's prefix, then the message's method name, then its
                    // suffix, looked up inside the chosen .chm.
                    string topic = helpItem.TopicPrefix + selectedMessage.MethodName + helpItem.TopicSuffix;
                    Help.ShowHelp(this, helpItem.FilePath, topic);
                }
                else
                {
                    MessageBox.Show(@"Cannot find help for message source " +
                        selectedMessage.MessageSource + ".", @"IO Monitor Viewer Help",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        /// <summary>
        /// Cancel is forced to false, so closing always goes ahead. The saved size is whatever
        /// Width and Height report at that moment.
        /// </summary>
        private void ioMonitor_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            e.Cancel = false;

            // Save the current form size in the settings before the form closes
            m_settings.MainFormWidth = this.Width;
            m_settings.MainFormHeight = this.Height;
            m_settings.Save();
        }

        #region Event handlers

        private void mnuFileOpen_Click(object sender, System.EventArgs e)
        {
            OpenFile();
        }

        private void mnuFilePrint_Click(object sender, System.EventArgs e)
        {
            PrintMessages();
        }

        private void mnuFileExit_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        private void mnuViewClearDisplay_Click(object sender, System.EventArgs e)
        {
            ClearDisplay();
        }

        private void mnuToolsOptions_Click(object sender, System.EventArgs e)
        {
            ShowOptionsDialog();
        }

        private void mnuHelpIoMonitor_Click(object sender, System.EventArgs e)
        {
            ShowIOHelp("IOMonitor.chm", "IO Monitor");
        }

        private void mnuHelpVisa_Click(object sender, System.EventArgs e)
        {
            ShowIOHelp("visa.chm", "Agilent VISA");
        }

        private void mnuHelpVisaCom_Click(object sender, System.EventArgs e)
        {
            ShowIOHelp("VISACOM.chm", "Agilent VISA COM");
        }

        private void mnuHelpSicl_Click(object sender, System.EventArgs e)
        {
            ShowIOHelp("sicl.chm", "Agilent SICL");
        }

        private void mnuHelpAbout_Click(object sender, System.EventArgs e)
        {
            ShowAboutBox();
        }

        private void tsbOpenLogFile_Click(object sender, System.EventArgs e)
        {
            OpenFile();
        }

        private void tsbPrint_Click(object sender, System.EventArgs e)
        {
            PrintMessages();
        }

        private void tsbClearDisplay_Click(object sender, System.EventArgs e)
        {
            ClearDisplay();
        }

        private void tsbOptions_Click(object sender, System.EventArgs e)
        {
            ShowOptionsDialog();
        }

        #endregion // Event handlers


        #region Menu event handlers

        /// <summary>
        /// Asks for a log file, starting in the folder of the configured LogFile. The display is
        /// cleared before loading, so one file's messages never mix with another's. Exceptions here
        /// are only written to the trace output.
        /// </summary>
        private void OpenFile()
        {
            OpenFileDialog ofDialog = new OpenFileDialog();
            ofDialog.Filter = IOMonitorStrings.DlgMsgOpenFileFilter;
            ofDialog.CheckFileExists = true;
            ofDialog.Title = IOMonitorStrings.DlgMsgOpenLogFile;
            ofDialog.InitialDirectory = Path.GetDirectoryName(m_settings.LogFile);
            ofDialog.RestoreDirectory = true;
            ofDialog.ValidateNames = true;

            if (ofDialog.ShowDialog() == DialogResult.OK)
            {
                // If the user answers No to the clear confirmation, the open is abandoned and the
                // current messages stay.
                if (!ClearDisplay())
                    return;

                try
                {
                    LoadFromFile(ofDialog.FileName);
                }
                catch (Exception e)
                {
                    System.Diagnostics.Trace.WriteLine(e.Message);
                }
            }
        }

        /// <summary>
        /// Shows a wait cursor and a loading title, then runs a new LogReader whose events feed
        /// reader_LogMessageRead. On any exception the status bar shows an error and a message box
        /// appears. The final title and the cursor reset sit after the catch, so they run either
        /// way. Messages added before a failure stay in the collection and on screen.
        /// </summary>
        private void LoadFromFile(string filePath)
        {
            Cursor.Current = Cursors.WaitCursor;
            statusbar.Text = IOMonitorStrings.FileLoad + filePath;
            Text = IOMonitorStrings.IOMonitorViewerTitle + " " + IOMonitorStrings.FileLoad + " " + filePath;

            try
            {
                LogReader reader = new LogReader();
                reader.LogMessageRead +=
                    new LogMessageEventHandler(reader_LogMessageRead);
                reader.LoadFromFile(filePath);

                statusbar.Text = IOMonitorStrings.FileDisplayed + filePath;
            }
            catch (Exception)
            {
                statusbar.Text = String.Empty;
                statusbar.Text = IOMonitorStrings.FileDisplayedError + filePath;
                MessageBox.Show(IOMonitorStrings.LogErrorDialogMessage, IOMonitorStrings.IOMonitorViewerTitle,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            Text = IOMonitorStrings.IOMonitorViewerTitle + " - " + filePath;
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Sets margins of 25 hundredths of an inch on every side. The print dialog allows a
        /// selection but not page ranges. MessagePrinter gets the control's selected indices
        /// together with the collection. Cancelling the dialog prints nothing, and print errors are
        /// only traced.
        /// </summary>
        public void PrintMessages()
        {
            System.Drawing.Printing.PrintDocument printDoc = new System.Drawing.Printing.PrintDocument();
            PrintDialog dlgPrinting = new PrintDialog();

            printDoc.DefaultPageSettings.Margins.Top = 25;
            printDoc.DefaultPageSettings.Margins.Bottom = 25;
            printDoc.DefaultPageSettings.Margins.Left = 25;
            printDoc.DefaultPageSettings.Margins.Right = 25;

            dlgPrinting.Document = printDoc;
            dlgPrinting.AllowSelection = true;
            dlgPrinting.AllowSomePages = false;
            dlgPrinting.UseEXDialog = true;
            DialogResult result = dlgPrinting.ShowDialog();

            if (result != DialogResult.OK)
                return;

            try
            {
                MessagePrinter printer = new MessagePrinter(printDoc, m_ioMonitorControl.SelectedMessageIndices, m_messageCollection);
                printer.Print();
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.WriteLine(e.Message);
            }
        }

        /// <summary>
        /// Returns false only when the user answers No to the confirmation; OpenFile uses that to
        /// stop. The collection and the list view are emptied together, which keeps row numbers
        /// matching displayed messages.
        /// </summary>
        private bool ClearDisplay()
        {
            // Returns true with nothing displayed so callers go ahead without a prompt; messages
            // from hidden sources are still dropped so they do not mix with the next file.
            if (m_ioMonitorControl.IsMainListViewBlank)
            {
                m_messageCollection.Clear();
                return true;
            }

            if (m_settings.ConfirmClear)
            {
                string message = IOMonitorStrings.DlgMsgClearAreYouSure;
                string caption = IOMonitorStrings.IOMonitorViewerTitle;
                DialogResult result;

                result = MessageBox.Show(message, caption,
                                         MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                if (result == DialogResult.No)
                    return false;
            }

            m_messageCollection.Clear();
            m_ioMonitorControl.ClearMainListView();

            statusbar.Text = String.Empty;
            Text = IOMonitorStrings.IOMonitorViewerTitle;
            return true;
        }

        /// <summary>
        /// Shows the options dialog at its remembered position. After OK with changed display
        /// settings, every stored message is checked again against the source table and the list is
        /// rebuilt from the collection in stored order. Messages hidden earlier by
        /// reader_LogMessageRead can then appear.
        /// </summary>
        private void ShowOptionsDialog()
        {
            OptionsDialog optionsDlg = new OptionsDialog(m_settings);
            optionsDlg.Location = m_optionsDialogLocation;
            optionsDlg.ShowMaxSizeOptions = false;          // don't show max size options
            optionsDlg.AllowMonitorMessagesColumnEdits = false;

            DialogResult result = optionsDlg.ShowDialog();

            // Remember where the options dialog is located after user closes it.
            m_optionsDialogLocation = optionsDlg.Location;

            // redisplay if we need to
            if (result == DialogResult.OK && optionsDlg.DisplayCodesChanged)
            {
                m_ioMonitorControl.ClearMainListView();
                foreach (CapturedMessage capturedMessage in m_messageCollection)
                {
                    OptionSources.SourcesRow row = m_settings.Sources.Sources.FindBySource(
                        capturedMessage.Message.MessageSource);
                    bool display = (row != null) ? row.Display : false;

                    // Updating IsDisplayed keeps GetDisplayedMessage in step with the rebuilt
                    // rows, which ioMonitor_HelpRequested relies on.
                    capturedMessage.IsDisplayed = display;
                    if (display)
                    {
                        ListViewItem lvItem = capturedMessage.Message.GetListViewItem();
                        m_ioMonitorControl.InsertIntoListView(lvItem,
                            (capturedMessage.Message.ReturnCode != 0),
                            capturedMessage.Message.IsMerged);
                    }
                }
            }
        }

        /// <summary>
        /// Opens a whole .chm from m_helpPath with no topic. helpFileName appears only in the
        /// message. A missing file and any exception inside the try give the same "cannot be found"
        /// message.
        /// </summary>
        private void ShowIOHelp(string helpFile, string helpFileName)
        {
            try
            {
                String filePath = Path.Combine(m_helpPath, helpFile);
                if (!File.Exists(filePath))
                {
                    MessageBox.Show(helpFileName + @" help file cannot be found.", IOMonitorStrings.HelpTitle, MessageBoxButtons.OK);
                    return;
                }
                Help.ShowHelp(this, filePath);
            }
            catch
            {
                MessageBox.Show(helpFileName + @" help file cannot be found.",
                IOMonitorStrings.HelpTitle, MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Builds the about dialog from the version text and a bitmap read from the assembly's
        /// manifest resources, named after this type's namespace. Any exception, such as a missing
        /// resource yielding a null stream, means no dialog is shown. The finally block disposes
        /// the dialog whenever it was created.
        /// </summary>
        private void ShowAboutBox()
        {
            AboutBoxForm aboutDlg = null;
            try
            {
                aboutDlg = new AboutBoxForm();
                aboutDlg.Icon = this.Icon;
                aboutDlg.Text = string.Format(IOMonitorStrings.AboutBoxTitle, IOMonitorStrings.IOMonitorViewerTitle);
                aboutDlg.AboutText = string.Format(IOMonitorStrings.AboutBoxIoLibrariesVersion, IoRegistry.IOLSVersionString) + "\n\n" + IOMonitorStrings.AboutBox2Desc;
                aboutDlg.VersionInfo = GetIOLSVersionString();
                string bitmapName = this.GetType().Namespace + ".AboutBox2.bmp";
                Stream s = this.GetType().Module.Assembly.GetManifestResourceStream(bitmapName);
                Bitmap bitmap = new Bitmap(s);
                s.Close();
                aboutDlg.PictureBox.Image = bitmap;
                aboutDlg.ShowDialog(this);
            }
            catch (Exception)
            {
            }
            finally
            {
                if (aboutDlg != null)
                    aboutDlg.Dispose();
            }
        }

        #endregion

        /// <summary>
        /// Reads the CurrentVersion value from the key under HKEY_LOCAL_MACHINE and caches it. A
        /// missing key or value yields an empty string; because empty means "not cached", the
        /// registry is read again on the next call.
        /// </summary>
        public string GetIOLSVersionString()
        {
            if (string.IsNullOrEmpty(_iolsVersion))
            {
                string softwareKeyName = @"SOFTWARE\Agilent\IO Libraries Suite\CurrentVersion";
                string currentVersionKeyName = "CurrentVersion";

                string currentVersion = String.Empty;

                using (Microsoft.Win32.RegistryKey iolsKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(softwareKeyName))
                {
                    if (null != iolsKey)
                    {
                        currentVersion = (string)iolsKey.GetValue(currentVersionKeyName);

                        if (currentVersion == null)
                            currentVersion = string.Empty;
                    }
                }

                _iolsVersion = currentVersion;
            }

            return _iolsVersion;
        }

        private void GetIoMonitorDefault(ref bool logToFileEnabled)
        {
            logToFileEnabled = false;
        }

        private void IOMonitorViewer_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The designer container, which owns mnuMain, is disposed before the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Puts the control and the status bar in the container's content panel and the toolbar in
        /// its top panel. Each menu item and toolbar button is wired to a handler that calls one of
        /// the shared actions above. Text, images and sizes come from the form's resources through
        /// ApplyResources. HelpRequested is hooked on both the form and the control, so F1 reaches
        /// ioMonitor_HelpRequested from either.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IOMonitorViewer));
            this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            this.m_ioMonitorControl = new IOMonitorControl();
            this.statusbar = new System.Windows.Forms.StatusBar();
            this.tsMain = new System.Windows.Forms.ToolStrip();
            this.tsbOpenLogFile = new System.Windows.Forms.ToolStripButton();
            this.tsbPrint = new System.Windows.Forms.ToolStripButton();
            this.tss2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbClearDisplay = new System.Windows.Forms.ToolStripButton();
            this.tsbOptions = new System.Windows.Forms.ToolStripButton();
            this.mnuMain = new System.Windows.Forms.MainMenu(this.components);
            this.mnuFile = new System.Windows.Forms.MenuItem();
            this.mnuFileOpen = new System.Windows.Forms.MenuItem();
            this.mnuFileSeparator1 = new System.Windows.Forms.MenuItem();
            this.mnuFilePrint = new System.Windows.Forms.MenuItem();
            this.mnuFileSeparator3 = new System.Windows.Forms.MenuItem();
            this.mnuFileExit = new System.Windows.Forms.MenuItem();
            this.mnuView = new System.Windows.Forms.MenuItem();
            this.mnuViewClearDisplay = new System.Windows.Forms.MenuItem();
            this.mnuTools = new System.Windows.Forms.MenuItem();
            this.mnuToolsOptions = new System.Windows.Forms.MenuItem();
            this.mnuHelp = new System.Windows.Forms.MenuItem();
            this.mnuHelpIoMonitor = new System.Windows.Forms.MenuItem();
            this.mnuHelpVisa = new System.Windows.Forms.MenuItem();
            this.mnuHelpVisaCom = new System.Windows.Forms.MenuItem();
            this.mnuHelpSicl = new System.Windows.Forms.MenuItem();
            this.mnuHelpSeparator = new System.Windows.Forms.MenuItem();
            this.mnuHelpAbout = new System.Windows.Forms.MenuItem();
            this.toolStripContainer1.ContentPanel.SuspendLayout();
            this.toolStripContainer1.TopToolStripPanel.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            this.tsMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripContainer1
            // 
            this.toolStripContainer1.ContentPanel.Controls.Add(this.m_ioMonitorControl);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.statusbar);
            resources.ApplyResources(this.toolStripContainer1.ContentPanel, "toolStripContainer1.ContentPanel");
            resources.ApplyResources(this.toolStripContainer1, "toolStripContainer1");
            this.toolStripContainer1.Name = "toolStripContainer1";
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.tsMain);
            // 
            // m_ioMonitorControl
            // 
            resources.ApplyResources(this.m_ioMonitorControl, "m_ioMonitorControl");
            this.m_ioMonitorControl.ListViewChanged = false;
            this.m_ioMonitorControl.MessageListViewHeight = 89;
            this.m_ioMonitorControl.Name = "m_ioMonitorControl";
            this.m_ioMonitorControl.ParameterListViewWidth = 470;
            this.m_ioMonitorControl.Load += new System.EventHandler(this.ioMonitorControl_Load);
            this.m_ioMonitorControl.SelectedParameterIndexChanged += new SelectedParameterIndexChangedEventHandler(this.m_ioMonitorControl_SelectedParameterChanged);
            this.m_ioMonitorControl.SelectedMessageIndexChanged += new SelectedMessageIndexChangedEventHandler(this.m_ioMonitorControl_SelectedMessageChanged);
            this.m_ioMonitorControl.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.ioMonitor_HelpRequested);
            // 
            // statusbar
            // 
            resources.ApplyResources(this.statusbar, "statusbar");
            this.statusbar.Name = "statusbar";
            // 
            // tsMain
            // 
            resources.ApplyResources(this.tsMain, "tsMain");
            this.tsMain.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tsMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.tsbOpenLogFile,
                this.tsbPrint,
                this.tss2,
                this.tsbClearDisplay,
                this.tsbOptions});
            this.tsMain.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.tsMain.Name = "tsMain";
            this.tsMain.Stretch = true;
            // 
            // tsbOpenLogFile
            // 
            resources.ApplyResources(this.tsbOpenLogFile, "tsbOpenLogFile");
            this.tsbOpenLogFile.Margin = new System.Windows.Forms.Padding(1, 1, 1, 2);
            this.tsbOpenLogFile.Name = "tsbOpenLogFile";
            this.tsbOpenLogFile.Click += new System.EventHandler(this.tsbOpenLogFile_Click);
            // 
            // tsbPrint
            // 
            resources.ApplyResources(this.tsbPrint, "tsbPrint");
            this.tsbPrint.Margin = new System.Windows.Forms.Padding(1, 1, 1, 2);
            this.tsbPrint.Name = "tsbPrint";
            this.tsbPrint.Click += new System.EventHandler(this.tsbPrint_Click);
            // 
            // tss2
            // 
            this.tss2.Name = "tss2";
            resources.ApplyResources(this.tss2, "tss2");
            // 
            // tsbClearDisplay
            // 
            resources.ApplyResources(this.tsbClearDisplay, "tsbClearDisplay");
            this.tsbClearDisplay.Margin = new System.Windows.Forms.Padding(1, 1, 1, 2);
            this.tsbClearDisplay.Name = "tsbClearDisplay";
            this.tsbClearDisplay.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.tsbClearDisplay.Click += new System.EventHandler(this.tsbClearDisplay_Click);
            // 
            // tsbOptions
            // 
            resources.ApplyResources(this.tsbOptions, "tsbOptions");
            this.tsbOptions.Margin = new System.Windows.Forms.Padding(1, 1, 1, 2);
            this.tsbOptions.Name = "tsbOptions";
            this.tsbOptions.Click += new System.EventHandler(this.tsbOptions_Click);
            // 
            // mnuMain
            // 
            this.mnuMain.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                this.mnuFile,
                this.mnuView,
                this.mnuTools,
                this.mnuHelp});
            // 
            // mnuFile
            // 
            this.mnuFile.Index = 0;
            this.mnuFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                this.mnuFileOpen,
                this.mnuFileSeparator1,
                this.mnuFilePrint,
                this.mnuFileSeparator3,
                this.mnuFileExit});
            resources.ApplyResources(this.mnuFile, "mnuFile");
            // 
            // mnuFileOpen
            // 
            this.mnuFileOpen.Index = 0;
            resources.ApplyResources(this.mnuFileOpen, "mnuFileOpen");
            this.mnuFileOpen.Click += new System.EventHandler(this.mnuFileOpen_Click);
            // 
            // mnuFileSeparator1
            // 
            this.mnuFileSeparator1.Index = 1;
            resources.ApplyResources(this.mnuFileSeparator1, "mnuFileSeparator1");
            // 
            // mnuFilePrint
            // 
            this.mnuFilePrint.Index = 2;
            resources.ApplyResources(this.mnuFilePrint, "mnuFilePrint");
            this.mnuFilePrint.Click += new System.EventHandler(this.mnuFilePrint_Click);
            // 
            // mnuFileSeparator3
            // 
            this.mnuFileSeparator3.Index = 3;
            resources.ApplyResources(this.mnuFileSeparator3, "mnuFileSeparator3");
            // 
            // mnuFileExit
            // 
            this.mnuFileExit.Index = 4;
            resources.ApplyResources(this.mnuFileExit, "mnuFileExit");
            this.mnuFileExit.Click += new System.EventHandler(this.mnuFileExit_Click);
            // 
            // mnuView
            // 
            this.mnuView.Index = 1;
            this.mnuView.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                this.mnuViewClearDisplay});
            resources.ApplyResources(this.mnuView, "mnuView");
            // 
            // mnuViewClearDisplay
            // 
            this.mnuViewClearDisplay.Index = 0;
            resources.ApplyResources(this.mnuViewClearDisplay, "mnuViewClearDisplay");
            this.mnuViewClearDisplay.Click += new System.EventHandler(this.mnuViewClearDisplay_Click);
            // 
            // mnuTools
            // 
            this.mnuTools.Index = 2;
            this.mnuTools.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                this.mnuToolsOptions});
            resources.ApplyResources(this.mnuTools, "mnuTools");
            // 
            // mnuToolsOptions
            // 
            this.mnuToolsOptions.Index = 0;
            resources.ApplyResources(this.mnuToolsOptions, "mnuToolsOptions");
            this.mnuToolsOptions.Click += new System.EventHandler(this.mnuToolsOptions_Click);
            // 
            // mnuHelp
            // 
            this.mnuHelp.Index = 3;
            this.mnuHelp.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                this.mnuHelpIoMonitor,
                this.mnuHelpVisa,
                this.mnuHelpVisaCom,
                this.mnuHelpSicl,
                this.mnuHelpSeparator,
                this.mnuHelpAbout});
            resources.ApplyResources(this.mnuHelp, "mnuHelp");
            // 
            // mnuHelpIoMonitor
            // 
            this.mnuHelpIoMonitor.Index = 0;
            resources.ApplyResources(this.mnuHelpIoMonitor, "mnuHelpIoMonitor");
            this.mnuHelpIoMonitor.Click += new System.EventHandler(this.mnuHelpIoMonitor_Click);
            // 
            // mnuHelpVisa
            // 
            this.mnuHelpVisa.Index = 1;
            resources.ApplyResources(this.mnuHelpVisa, "mnuHelpVisa");
            this.mnuHelpVisa.Click += new System.EventHandler(this.mnuHelpVisa_Click);
            // 
            // mnuHelpVisaCom
            // 
            this.mnuHelpVisaCom.Index = 2;
            resources.ApplyResources(this.mnuHelpVisaCom, "mnuHelpVisaCom");
            this.mnuHelpVisaCom.Click += new System.EventHandler(this.mnuHelpVisaCom_Click);
            // 
            // mnuHelpSicl
            // 
            this.mnuHelpSicl.Index = 3;
            resources.ApplyResources(this.mnuHelpSicl, "mnuHelpSicl");
            this.mnuHelpSicl.Click += new System.EventHandler(this.mnuHelpSicl_Click);
            // 
            // mnuHelpSeparator
            // 
            this.mnuHelpSeparator.Index = 4;
            resources.ApplyResources(this.mnuHelpSeparator, "mnuHelpSeparator");
            // 
            // mnuHelpAbout
            // 
            this.mnuHelpAbout.Index = 5;
            resources.ApplyResources(this.mnuHelpAbout, "mnuHelpAbout");
            this.mnuHelpAbout.Click += new System.EventHandler(this.mnuHelpAbout_Click);
            // 
            // IOMonitorViewer
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.toolStripContainer1);
            this.Menu = this.mnuMain;
            this.Name = "IOMonitorViewer";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.Closing += new System.ComponentModel.CancelEventHandler(this.ioMonitor_Closing);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.ioMonitor_HelpRequested);
            this.toolStripContainer1.ContentPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.PerformLayout();
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStripContainer1.PerformLayout();
            this.tsMain.ResumeLayout(false);
            this.tsMain.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
