using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

// The forms share one X display and one settings folder per test, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Agilent.TMFramework.InstrumentIO.Tracing.Tests
{
    internal static class TestSupport
    {
        // Four sources with a settings row, one without (Other Tool), and a complete record that
        // finishes the SICL Top read with an error and brings its out buffer.
        internal const string SampleLog = @"<IOMonitorLog>
  <Message Type='NormalMessage' TimeStamp='09:00:01' Source='Agilent VISA' Method='viOpen' ReturnCode='0'><Param Name='vi' Value='1'/></Message>
  <Message Type='NormalMessage' TimeStamp='09:00:02' Source='Agilent VisaCom' Method='WriteList' ReturnCode='0'><Param Name='data' Array='1.5;2.5'/></Message>
  <Message Type='NormalMessage' TimeStamp='09:00:03' Source='Agilent SICL Top' Method='iread' ReturnCode='0'><Param Name='id' Value='3'/><Param Name='buf' In='303132333435363738393A3B3C3D3E3F0A41'/></Message>
  <Message Type='NormalMessage' TimeStamp='09:00:04' Source='Other Tool' Method='foo' ReturnCode='0'/>
  <Message Type='NormalMessage' TimeStamp='09:00:05' Source='Agilent SICL Bottom' Method='iclose' ReturnCode='0'/>
  <Message Type='IOComplete' TimeStamp='09:00:06' Source='Agilent SICL Top' Method='iread' ReturnCode='-1' Finishes='09:00:03'><Param Name='buf' Out='4243'/></Message>
</IOMonitorLog>";

        /// <summary>
        /// Points the user's application data folder, and so the settings file, at a new folder.
        /// </summary>
        internal static string UseTempSettings()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", folder);
            return folder;
        }

        internal static string WriteFile(string text)
        {
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            File.WriteAllText(path, text);
            return path;
        }

        internal static void HideSource(string source)
        {
            IOMonitorSettings settings = new IOMonitorSettings(CallingProgram.IOMonitorControl);
            settings.Read();
            settings.Sources.Sources.FindBySource(source).Display = false;
            settings.Save();
        }

        /// <summary>
        /// The viewer as Main builds it, shown, with the sample log read through its LoadFromFile.
        /// </summary>
        internal static IOMonitorViewer OpenSample()
        {
            IOMonitorViewer viewer = new IOMonitorViewer();
            viewer.Show();
            Call(viewer, "LoadFromFile", WriteFile(SampleLog));
            return viewer;
        }

        internal static object Call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
                .Invoke(target, args);
        }

        internal static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
        }

        internal static ListView MessageList(IOMonitorViewer viewer)
        {
            return Field<ListView>(Field<IOMonitorControl>(viewer, "m_ioMonitorControl"), "m_messageListView");
        }

        /// <summary>
        /// Runs run, handing each modal dialog that opens meanwhile to answer, which must close
        /// it. Returns the dialogs' titles.
        /// </summary>
        internal static List<string> AnswerDialogs(Action<Form> answer, Action run)
        {
            List<string> titles = new List<string>();
            using (Timer timer = new Timer())
            {
                timer.Interval = 50;
                timer.Tick += new EventHandler(delegate(object sender, EventArgs e)
                {
                    Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(
                        form => form.Modal && form.Visible && form.DialogResult == DialogResult.None);
                    if (dialog != null)
                    {
                        titles.Add(dialog.Text);
                        answer(dialog);
                    }
                });
                timer.Start();
                run();
            }
            return titles;
        }

        /// <summary>
        /// In the options dialog: unticks Agilent VISA and Confirm-before-clear, then presses the
        /// named button.
        /// </summary>
        internal static void UntickFirstSource(Form options, string buttonName)
        {
            DataGridView grid = Field<DataGridView>(options, "m_sourcesGrid");
            grid.Rows[0].Cells[1].Value = false;
            // Moving on to another row commits the tick, as it does for a user.
            grid.CurrentCell = grid.Rows[1].Cells[1];
            Field<CheckBox>(options, "m_confirmClearCheckBox").Checked = false;
            Field<Button>(options, buttonName).PerformClick();
        }
    }
}
