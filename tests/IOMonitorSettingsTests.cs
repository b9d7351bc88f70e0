/*
 * Checks that settings changed and saved are read back by a new IOMonitorSettings for the same
 * calling program, a source's Display flag included, while an untouched source stays displayed. It
 * then overwrites the settings file with XML holding a width too small and a ConfirmClear that is
 * no boolean, and expects Read to give the defaults for each checked value.
 */
using System.IO;
using Xunit;

namespace Agilent.TMFramework.InstrumentIO.Tracing.Tests
{
    /// <summary>
    /// The settings that the start, the options and closing rest on.
    /// </summary>
    public class IOMonitorSettingsTests
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own settings folder, and
        /// the file path below rests on it.
        /// </summary>
        private string m_settingsFolder = TestSupport.UseTempSettings();

        [Fact]
        public void Settings_AreKeptAcrossSaveAndRead_AndABrokenFileGivesTheDefaults()
        {
            IOMonitorSettings settings = new IOMonitorSettings(CallingProgram.IOMonitorControl);
            settings.MainFormWidth = 1024;
            settings.ParameterListViewWidth = 222;
            settings.ConfirmClear = false;
            settings.Sources.Sources.FindBySource("Agilent SICL Top").Display = false;
            settings.Save();

            IOMonitorSettings read = new IOMonitorSettings(CallingProgram.IOMonitorControl);
            read.Read();
            Assert.Equal(1024, read.MainFormWidth);
            Assert.Equal(222, read.ParameterListViewWidth);
            Assert.False(read.ConfirmClear);
            Assert.False(read.Sources.Sources.FindBySource("Agilent SICL Top").Display);
            Assert.True(read.Sources.Sources.FindBySource("Agilent VISA").Display);

            // The settings file sits under IOMonitor in that folder and is named after the calling
            // program.
            File.WriteAllText(Path.Combine(m_settingsFolder, "IOMonitor", "IOMonitorControl.xml"),
                "<IOMonitorSettings MainFormWidth='12' ConfirmClear='maybe'/>");
            // Reading again into the same object shows that Read replaces the values loaded before
            // rather than keeping them.
            read.Read();
            Assert.Equal(800, read.MainFormWidth);
            Assert.True(read.ConfirmClear);
            Assert.True(read.Sources.Sources.FindBySource("Agilent SICL Top").Display);
        }
    }
}
