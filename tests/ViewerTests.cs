/*
 * Drives the viewer form and its helpers end to end. Each test gets a fresh settings folder,
 * builds the viewer, loads the sample log through private methods reached by reflection, and
 * checks rows, panes, dialogs, printing, help and the last-chance error handlers. Modal dialogs
 * are answered by the timer in TestSupport.AnswerDialogs while the call that opens them runs.
 * Tests that hide the VISA source save that before the viewer opens, so the first message read has
 * no row and row indexes differ from message indexes.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Agilent.TMFramework.InternalUtils.WinForms;
using Microsoft.Win32;
using Xunit;

namespace Agilent.TMFramework.InstrumentIO.Tracing.Tests
{
    /// <summary>
    /// The viewer's jobs, through the form's own code. The sample log's VISA message is hidden
    /// where a test needs rows and messages out of step.
    /// </summary>
    public class ViewerTests
    {
        /// <summary>
        /// The same key the IoRegistry class reads; the help test writes the install folder and
        /// version there and deletes the whole key afterwards.
        /// </summary>
        private const string IolsKeyName = @"SOFTWARE\Agilent\IO Libraries Suite\CurrentVersion";
        /// <summary>
        /// A new folder for each test instance, so settings saved by one test do not reach another.
        /// </summary>
        private string m_settingsFolder = TestSupport.UseTempSettings();

        [Fact]
        public void Start_TakesItsSizeFromTheSettings_AndKeepsANewSizeOnClose()
        {
            // Saved before any viewer exists, so the viewer can only get width 700 and list height
            // 123 from the settings file.
            IOMonitorSettings settings = new IOMonitorSettings(CallingProgram.IOMonitorControl);
            settings.MainFormWidth = 700;
            settings.MessageListViewHeight = 123;
            settings.Save();

            IOMonitorViewer viewer = new IOMonitorViewer();
            viewer.Show();
            Assert.Equal(new Size(700, 600), viewer.Size);
            Assert.Equal(123, TestSupport.MessageList(viewer).Height);
            Assert.Equal("&File &View &Tools &Help", String.Join(" ", viewer.Menu.MenuItems.Cast<MenuItem>().Select(item => item.Text)));
            Assert.Equal("Open", TestSupport.Field<ToolStripButton>(viewer, "tsbOpenLogFile").Text);

            // Closing saves the new size; the viewer built next is never shown, so its constructor
            // already applies the saved size.
            viewer.Size = new Size(900, 640);
            viewer.Close();
            Assert.Equal(new Size(900, 640), new IOMonitorViewer().Size);
        }

        [Fact]
        public void OpenFile_ShowsDisplayedMessagesInOrder_AndRedrawsTheMergedOne()
        {
            // With VISA hidden, the six records give three rows: Other Tool has no settings row,
            // and the IOComplete record at 09:00:06 merges into the read it finishes.
            TestSupport.HideSource("Agilent VISA");
            IOMonitorViewer viewer = TestSupport.OpenSample();
            ListView list = TestSupport.MessageList(viewer);

            // The hidden source and the source with no settings row have no rows.
            Assert.Equal(new string[] { "09:00:02", "09:00:03", "09:00:05" }, list.Items.Cast<ListViewItem>().Select(item => item.Text));
            // The SICL Top read shows return code -1, which comes from the IOComplete record whose
            // Finishes value is 09:00:03.
            Assert.Equal(new string[] { "09:00:03", "Agilent SICL Top", "iread", "-1" },
                list.Items[1].SubItems.Cast<ListViewItem.ListViewSubItem>().Select(item => item.Text));
            // The merged row is drawn in different colours from a plain row.
            Assert.NotEqual(list.Items[0].ForeColor, list.Items[1].ForeColor);
            Assert.NotEqual(list.Items[0].BackColor, list.Items[1].BackColor);
            Assert.StartsWith(IOMonitorStrings.FileDisplayed, TestSupport.Field<StatusBar>(viewer, "statusbar").Text);
        }

        [Fact]
        public void OpenFile_OpensItsDialog_AndAFileThatIsNotALogShowsTheErrorBoxAndStatus()
        {
            // Text that is not a log makes LogReader throw; the viewer has to catch that and
            // report it instead.
            string path = TestSupport.WriteFile("just some text");
            Assert.ThrowsAny<Exception>(() => new LogReader().LoadFromFile(path));

            IOMonitorViewer viewer = new IOMonitorViewer();
            Assert.Equal(new string[] { IOMonitorStrings.DlgMsgOpenLogFile }, TestSupport.AnswerDialogs(
                form => form.Close(), () => TestSupport.Call(viewer, "OpenFile")));
            // The failed load shows one box titled with the viewer's title, then the status bar
            // names the file after the error prefix.
            Assert.Equal(new string[] { IOMonitorStrings.IOMonitorViewerTitle }, TestSupport.AnswerDialogs(
                form => form.Close(), () => TestSupport.Call(viewer, "LoadFromFile", path)));
            Assert.Equal(IOMonitorStrings.FileDisplayedError + path, TestSupport.Field<StatusBar>(viewer, "statusbar").Text);
        }

        [Fact]
        public void SelectingAMessageAndAParameter_ShowsTitleParametersArrayAndBuffers()
        {
            IOMonitorViewer viewer = TestSupport.OpenSample();
            IOMonitorControl control = TestSupport.Field<IOMonitorControl>(viewer, "m_ioMonitorControl");
            ListView parameters = TestSupport.Field<ListView>(control, "m_parameterListView");
            ListBox details = TestSupport.Field<ListBox>(control, "m_detailListBox");

            // VISA is displayed in this test, so row 2 is the SICL Top read at 09:00:03.
            TestSupport.MessageList(viewer).Items[2].Selected = true;
            // The title is the method name followed by its parameter names in brackets.
            Assert.Equal("iread (id, buf)", TestSupport.Field<Label>(control, "m_titleLabel").Text);
            Assert.Equal("3", parameters.Items[0].SubItems[1].Text);
            // Both buffers show, 16 bytes a line; the out buffer came with the complete record.
            parameters.Items[1].Selected = true;
            // Each dump line has a four-digit hex offset (0010 is 16), two spaces, the bytes in
            // hex and then the bytes as characters, with 0A shown as a dot. Sixteen bytes take 47
            // hex characters, so a two-byte line ("0A 41", 5 characters) is padded with 42 spaces,
            // and two separating spaces follow: 44 spaces, written here as 43 plus the one in "
            // .A".
            Assert.Equal(new object[] { "In:", "0000  30 31 32 33 34 35 36 37 38 39 3A 3B 3C 3D 3E 3F  0123456789:;<=>?",
                "0010  0A 41" + new string(' ', 43) + " .A", "Out:", "0000  42 43" + new string(' ', 43) + " BC" },
                details.Items.Cast<object>());

            // Another row empties the panes before showing its own.
            TestSupport.MessageList(viewer).Items[2].Selected = false;
            // Row 2 was deselected first so that only row 1 is selected; the detail pane is
            // already empty before any parameter is picked.
            TestSupport.MessageList(viewer).Items[1].Selected = true;
            Assert.Empty(details.Items);
            parameters.Items[0].Selected = true;
            // The array value '1.5;2.5' gives one detail line for each value.
            Assert.Equal(new object[] { "1.5", "2.5" }, details.Items.Cast<object>());
        }

        [Fact]
        public void ClearDisplay_AsksFirstOnlyWhenConfirmClearIsSet()
        {
            IOMonitorViewer viewer = TestSupport.OpenSample();
            // ConfirmClear is on by default, so exactly one box opens; answering No keeps all four
            // rows.
            Assert.Single(TestSupport.AnswerDialogs(form => form.DialogResult = DialogResult.No,
                () => TestSupport.Call(viewer, "ClearDisplay")));
            Assert.Equal(4, TestSupport.MessageList(viewer).Items.Count);

            TestSupport.Field<IOMonitorSettings>(viewer, "m_settings").ConfirmClear = false;
            // With ConfirmClear off no box opens and the rows are cleared.
            Assert.Empty(TestSupport.AnswerDialogs(form => form.Close(), () => TestSupport.Call(viewer, "ClearDisplay")));
            Assert.Empty(TestSupport.MessageList(viewer).Items);

            // With every row hidden the messages still go, so none mixes with the next file.
            TestSupport.Call(viewer, "LoadFromFile", TestSupport.WriteFile(TestSupport.SampleLog.Replace("Agilent", "Other")));
            TestSupport.Call(viewer, "ClearDisplay");
            Assert.Equal(0, TestSupport.Field<MessageCollection>(viewer, "m_messageCollection").Count);
        }

        [Fact]
        public void Options_CancelChangesNothing_OkWithAChangedTickRedrawsFromTheMessagesRead()
        {
            IOMonitorViewer viewer = TestSupport.OpenSample();
            IOMonitorSettings settings = TestSupport.Field<IOMonitorSettings>(viewer, "m_settings");
            // Unticking VISA and Confirm-before-clear and then pressing Cancel makes the dialog's
            // FormClosed handler reject the edits, so both stay set and four rows remain.
            TestSupport.AnswerDialogs(form => TestSupport.UntickFirstSource(form, "m_cancelButton"),
                () => TestSupport.Call(viewer, "ShowOptionsDialog"));
            Assert.True(settings.Sources.Sources.FindBySource("Agilent VISA").Display);
            Assert.True(settings.ConfirmClear);
            Assert.Equal(4, TestSupport.MessageList(viewer).Items.Count);

            // With OK both changes stay, and the list is rebuilt from the messages already read,
            // so the VISA row is gone.
            TestSupport.AnswerDialogs(form => TestSupport.UntickFirstSource(form, "m_okButton"),
                () => TestSupport.Call(viewer, "ShowOptionsDialog"));
            Assert.False(settings.ConfirmClear);
            Assert.Equal(new string[] { "09:00:02", "09:00:03", "09:00:05" },
                TestSupport.MessageList(viewer).Items.Cast<ListViewItem>().Select(item => item.Text));
        }

        [Fact]
        public void Print_PrintsDisplayedMessagesOrTheSelectedRows_PageByPage()
        {
            // With VISA hidden, printing all pages gives one page for each of the three displayed
            // messages; selecting rows 1 and 2 gives two.
            TestSupport.HideSource("Agilent VISA");
            MessageCollection messages = TestSupport.Field<MessageCollection>(TestSupport.OpenSample(), "m_messageCollection");
            Assert.Equal(3, CountPrintedPages(new int[0], PrintRange.AllPages, messages));
            Assert.Equal(2, CountPrintedPages(new int[] { 1, 2 }, PrintRange.Selection, messages));
        }

        // The page is made to hold one line, so each line printed is one page.
        private static int CountPrintedPages(int[] selectedRows, PrintRange range, MessageCollection messages)
        {
            PrintDocument document = new PrintDocument();
            PreviewPrintController controller = new PreviewPrintController();
            document.PrintController = controller;
            document.PrinterSettings.PrintRange = range;
            // Margins are in hundredths of an inch: top 10 and bottom Height - 30 leave 20 of
            // printable height, room for one line.
            document.DefaultPageSettings.Margins = new Margins(10, 10, 10, document.DefaultPageSettings.PaperSize.Height - 30);
            // PreviewPrintController renders the pages as images rather than sending them to a
            // printer, and its page-info array counts the pages printed.
            new MessagePrinter(document, selectedRows, messages).Print();
            return controller.GetPreviewPageInfo().Length;
        }

        [Fact]
        public void HelpAndAbout_UseTheInstalledFolderAndVersion()
        {
            // The shell script set as MONO_HELP_VIEWER appends each argument list it receives to
            // the file named handed, so the test can see what help was asked for.
            string handed = Path.Combine(m_settingsFolder, "handed");
            string helpViewer = TestSupport.WriteFile("#!/bin/sh\necho \"$@\" >> " + handed + "\n");
            Process.Start("chmod", "+x " + helpViewer).WaitForExit();
            Environment.SetEnvironmentVariable("MONO_HELP_VIEWER", helpViewer);
            // An empty visa.chm in the folder that the registry names as the install folder.
            File.WriteAllText(Path.Combine(m_settingsFolder, "visa.chm"), "");
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(IolsKeyName))
            {
                key.SetValue("InstallDir", m_settingsFolder);
                key.SetValue("CurrentVersion", "18.1");
            }
            TestSupport.HideSource("Agilent VISA");
            try
            {
                IOMonitorViewer viewer = TestSupport.OpenSample();
                TestSupport.Call(viewer, "mnuHelpVisa_Click", viewer, EventArgs.Empty);
                // F1 on the first row, the VisaCom message, not the hidden VISA message before it.
                TestSupport.MessageList(viewer).Items[0].Selected = true;
                // Raised as F1 would raise it; the context help follows the selected row's
                // message, VisaCom WriteList, giving topic VisaComWriteList.htm in VISACOM.chm.
                TestSupport.Call(TestSupport.MessageList(viewer), "OnHelpRequested", new HelpEventArgs(Point.Empty));
                TestSupport.AnswerDialogs(form =>
                {
                    AboutBoxForm about = (AboutBoxForm)form;
                    // The About box gets an image and the version written to the registry above.
                    Assert.NotNull(about.PictureBox.Image);
                    Assert.Equal("18.1", about.VersionInfo);
                    form.Close();
                }, () => TestSupport.Call(viewer, "ShowAboutBox"));

                // The help viewers run as separate processes, so the test polls up to 50 times 100
                // ms, five seconds, until both lines are written.
                for (int wait = 0; wait < 50 && (!File.Exists(handed) || File.ReadAllLines(handed).Length < 2); wait++)
                    Thread.Sleep(100);
                // The two viewers may write in either order.
                string[] lines = File.ReadAllLines(handed);
                // Sorting fixes the order of the two lines, whichever viewer wrote first.
                Array.Sort(lines, StringComparer.Ordinal);
                Assert.EndsWith("VISACOM.chm::/VisaComWriteList.htm", lines[0]);
                Assert.EndsWith("visa.chm", lines[1]);
            }
            finally
            {
                // The registry key and the environment variable are removed even when an assert
                // fails, so later tests see no installed suite.
                Registry.LocalMachine.DeleteSubKeyTree(IolsKeyName);
                Environment.SetEnvironmentVariable("MONO_HELP_VIEWER", null);
            }
        }

        [Fact]
        public void LastChanceHandlers_ShowTheErrorAndGoOn()
        {
            IOMonitorExceptionHandler handler = new IOMonitorExceptionHandler();
            // Each handler shows one error box and returns instead of ending the program, so two
            // boxes are counted.
            Assert.Equal(2, TestSupport.AnswerDialogs(form => form.Close(), () =>
            {
                handler.ThreadExceptionHandler(this, new ThreadExceptionEventArgs(new InvalidOperationException("UI")));
                handler.UnhandledExceptionHandler(this, new UnhandledExceptionEventArgs(new InvalidOperationException("other"), false));
            }).Count);
        }
    }
}
