using System;
using System.Windows.Forms;

namespace Agilent.TMFramework.InstrumentIO.Tracing
{
    /// <summary>
    /// Edits which sources are displayed and whether clearing asks first. The grid edits the
    /// settings' Sources table in place; Cancel rejects those edits again.
    /// </summary>
    public class OptionsDialog : System.Windows.Forms.Form
    {
        private IOMonitorSettings m_settings;
        private bool m_displayCodesChanged;
        private bool m_showMaxSizeOptions;
        private bool m_allowMonitorMessagesColumnEdits;

        private DataGridView m_sourcesGrid = new DataGridView();
        private CheckBox m_confirmClearCheckBox = new CheckBox();
        private Button m_okButton = new Button();
        private Button m_cancelButton = new Button();

        public OptionsDialog(IOMonitorSettings settings)
        {
            m_settings = settings;
            InitializeComponent();
            m_sourcesGrid.DataSource = m_settings.Sources.Sources;
            m_confirmClearCheckBox.Checked = m_settings.ConfirmClear;
        }

        #region Properties

        /// <summary>
        /// After OK: whether a Display tick changed, so the list must be drawn again.
        /// </summary>
        public bool DisplayCodesChanged
        {
            get { return m_displayCodesChanged; }
        }

        // The viewer has no size limits or message columns to edit, so neither has a control.
        public bool ShowMaxSizeOptions
        {
            get { return m_showMaxSizeOptions; }
            set { m_showMaxSizeOptions = value; }
        }

        public bool AllowMonitorMessagesColumnEdits
        {
            get { return m_allowMonitorMessagesColumnEdits; }
            set { m_allowMonitorMessagesColumnEdits = value; }
        }

        #endregion

        #region Event handlers

        private void m_okButton_Click(object sender, EventArgs e)
        {
            // A tick still being edited is committed first, or it would be lost.
            m_sourcesGrid.EndEdit();
            BindingContext[m_settings.Sources.Sources].EndCurrentEdit();
            m_displayCodesChanged = (m_settings.Sources.GetChanges() != null);
            m_settings.Sources.AcceptChanges();
            m_settings.ConfirmClear = m_confirmClearCheckBox.Checked;
        }

        // Cancel and the close box leave the settings as they were.
        private void OptionsDialog_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (DialogResult != DialogResult.OK)
            {
                m_sourcesGrid.CancelEdit();
                BindingContext[m_settings.Sources.Sources].CancelCurrentEdit();
                m_settings.Sources.RejectChanges();
            }
        }

        #endregion

        #region Layout

        private void InitializeComponent()
        {
            DataGridViewTextBoxColumn sourceColumn = new DataGridViewTextBoxColumn();
            sourceColumn.DataPropertyName = "Source";
            sourceColumn.HeaderText = "Source";
            sourceColumn.ReadOnly = true;
            sourceColumn.Width = 250;
            DataGridViewCheckBoxColumn displayColumn = new DataGridViewCheckBoxColumn();
            displayColumn.DataPropertyName = "Display";
            displayColumn.HeaderText = "Display";
            displayColumn.Width = 80;
            m_sourcesGrid.AllowUserToAddRows = false;
            m_sourcesGrid.AllowUserToDeleteRows = false;
            m_sourcesGrid.AutoGenerateColumns = false;
            m_sourcesGrid.Columns.AddRange(new DataGridViewColumn[] { sourceColumn, displayColumn });
            m_sourcesGrid.RowHeadersVisible = false;
            m_sourcesGrid.SetBounds(12, 12, 336, 130);

            m_confirmClearCheckBox.SetBounds(12, 150, 336, 24);
            m_confirmClearCheckBox.Text = "Confirm before clearing the display";
            m_okButton.DialogResult = DialogResult.OK;
            m_okButton.SetBounds(192, 184, 75, 25);
            m_okButton.Text = "OK";
            m_okButton.Click += new EventHandler(m_okButton_Click);
            m_cancelButton.DialogResult = DialogResult.Cancel;
            m_cancelButton.SetBounds(273, 184, 75, 25);
            m_cancelButton.Text = "Cancel";

            AcceptButton = m_okButton;
            CancelButton = m_cancelButton;
            ClientSize = new System.Drawing.Size(360, 221);
            Controls.AddRange(new Control[] { m_sourcesGrid, m_confirmClearCheckBox, m_okButton, m_cancelButton });
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            // The viewer keeps the dialog's last place and hands it in through Location.
            StartPosition = FormStartPosition.Manual;
            Text = "Options";
            FormClosed += new FormClosedEventHandler(OptionsDialog_FormClosed);
        }

        #endregion
    }
}
