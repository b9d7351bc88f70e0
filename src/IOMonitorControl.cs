using System;
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.TMFramework.InstrumentIO.Tracing
{
    /// <summary>
    /// Shows the messages (one row each, placed by time stamp) and, for the selected one, its
    /// call title, its parameters and the array values or buffer dump of the selected parameter.
    /// What to show is asked of the owner through the two selection events.
    /// </summary>
    public class IOMonitorControl : System.Windows.Forms.UserControl
    {
        private IOMonitorSettings m_settings;
        private bool m_listViewChanged;
        private string m_selectedTimeStamp;

        private ListView m_messageListView = new ListView();
        private Splitter m_messageSplitter = new Splitter();
        private Panel m_detailPanel = new Panel();
        private ListView m_parameterListView = new ListView();
        private Splitter m_parameterSplitter = new Splitter();
        private Label m_titleLabel = new Label();
        private ListBox m_detailListBox = new ListBox();

        public event SelectedMessageIndexChangedEventHandler SelectedMessageIndexChanged;
        public event SelectedParameterIndexChangedEventHandler SelectedParameterIndexChanged;

        public IOMonitorControl()
        {
            InitializeComponent();
        }

        #region Properties

        public bool ListViewChanged
        {
            get { return m_listViewChanged; }
            set { m_listViewChanged = value; }
        }

        public int MessageListViewHeight
        {
            get { return m_messageListView.Height; }
            set { m_messageListView.Height = value; }
        }

        public int ParameterListViewWidth
        {
            get { return m_parameterListView.Width; }
            set { m_parameterListView.Width = value; }
        }

        public bool IsMainListViewBlank
        {
            get { return m_messageListView.Items.Count == 0; }
        }

        /// <summary>
        /// The selected rows, lowest first.
        /// </summary>
        public int[] SelectedMessageIndices
        {
            get
            {
                int[] indices = new int[m_messageListView.SelectedIndices.Count];
                m_messageListView.SelectedIndices.CopyTo(indices, 0);
                Array.Sort(indices);
                return indices;
            }
        }

        #endregion

        #region Methods

        public void SetIOSettings(IOMonitorSettings settings)
        {
            m_settings = settings;
        }

        public void ApplySettings()
        {
            MessageListViewHeight = m_settings.MessageListViewHeight;
            ParameterListViewWidth = m_settings.ParameterListViewWidth;
        }

        public void InsertIntoListView(ListViewItem item, bool isError, bool isMerged)
        {
            // Rows mostly arrive in order, so the place is searched for from the end.
            int index = m_messageListView.Items.Count;
            while (index > 0 && String.CompareOrdinal(m_messageListView.Items[index - 1].Text, item.Text) > 0)
                index--;
            SetRowStyle(item, isError, isMerged);
            m_messageListView.Items.Insert(index, item);
        }

        /// <summary>
        /// Replaces the row with the item's time stamp; a hidden message has none.
        /// </summary>
        public void UpdateListViewAt(ListViewItem item, bool isError, bool isMerged)
        {
            for (int index = 0; index < m_messageListView.Items.Count; index++)
            {
                if (m_messageListView.Items[index].Text == item.Text)
                {
                    SetRowStyle(item, isError, isMerged);
                    m_messageListView.Items[index] = item;
                    return;
                }
            }
        }

        public void ClearMainListView()
        {
            m_messageListView.Items.Clear();
            ClearDetails();
        }

        public int GetFirstIndexOfSelectedItems()
        {
            int[] indices = SelectedMessageIndices;
            return (indices.Length > 0) ? indices[0] : -1;
        }

        // Errors in red and merged calls on a tinted background, so both stand out.
        private static void SetRowStyle(ListViewItem item, bool isError, bool isMerged)
        {
            if (isError)
                item.ForeColor = Color.Red;
            if (isMerged)
                item.BackColor = Color.LightYellow;
        }

        private void ClearDetails()
        {
            m_titleLabel.Text = String.Empty;
            m_parameterListView.Items.Clear();
            m_detailListBox.Items.Clear();
        }

        #endregion

        #region Event handlers

        private void m_messageListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Emptied first, so no pane keeps what the previous row showed.
            ClearDetails();
            int index = GetFirstIndexOfSelectedItems();
            if (index < 0 || SelectedMessageIndexChanged == null)
                return;

            SelectedMessageIndexChangedEventArgs args = new SelectedMessageIndexChangedEventArgs();
            m_selectedTimeStamp = m_messageListView.Items[index].Text;
            args.inputTimeStampString = m_selectedTimeStamp;
            SelectedMessageIndexChanged(this, args);

            m_titleLabel.Text = args.apiDetailTitle;
            if (args.parameters != null)
                m_parameterListView.Items.AddRange(args.parameters);
        }

        private void m_parameterListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            m_detailListBox.Items.Clear();
            if (m_parameterListView.SelectedItems.Count == 0 || SelectedParameterIndexChanged == null)
                return;

            SelectedParameterIndexChangedEventArgs args = new SelectedParameterIndexChangedEventArgs();
            args.inputTimeStampString = m_selectedTimeStamp;
            args.parameterName = m_parameterListView.SelectedItems[0].Text;
            SelectedParameterIndexChanged(this, args);

            if (args.isArrayData)
                m_detailListBox.Items.AddRange(args.arrayData);
            if (args.isInBuffer)
            {
                m_detailListBox.Items.Add("In:");
                m_detailListBox.Items.AddRange(args.inBufferData);
            }
            if (args.isOutBuffer)
            {
                m_detailListBox.Items.Add("Out:");
                m_detailListBox.Items.AddRange(args.outBufferData);
            }
        }

        // Mono does not pass F1 on to the parent controls, so the lists hand it to this control's
        // HelpRequested, where the owner handles it.
        private void List_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            OnHelpRequested(hlpevent);
        }

        // The sizes go back into the settings, which the form saves when it closes.
        private void Splitter_SplitterMoved(object sender, SplitterEventArgs e)
        {
            if (m_settings != null)
            {
                m_settings.MessageListViewHeight = MessageListViewHeight;
                m_settings.ParameterListViewWidth = ParameterListViewWidth;
            }
        }

        #endregion

        #region Layout

        // Message list on top; below it the parameter list on the left and, on the right, the
        // call's title above the detail list. Each list's size is kept by a splitter.
        private void InitializeComponent()
        {
            m_messageListView.Columns.Add("Time Stamp", 200);
            m_messageListView.Columns.Add("Source", 150);
            m_messageListView.Columns.Add("Method", 150);
            m_messageListView.Columns.Add("Return Code", 90);
            m_messageListView.Dock = DockStyle.Top;
            m_messageListView.MultiSelect = true;
            SetListStyle(m_messageListView);
            m_messageListView.SelectedIndexChanged += new EventHandler(m_messageListView_SelectedIndexChanged);
            m_messageListView.HelpRequested += new HelpEventHandler(List_HelpRequested);
            m_messageSplitter.Dock = DockStyle.Top;
            m_messageSplitter.SplitterMoved += new SplitterEventHandler(Splitter_SplitterMoved);

            m_parameterListView.Columns.Add("Parameter", 100);
            m_parameterListView.Columns.Add("Value", 180);
            m_parameterListView.Dock = DockStyle.Left;
            m_parameterListView.MultiSelect = false;
            SetListStyle(m_parameterListView);
            m_parameterListView.SelectedIndexChanged += new EventHandler(m_parameterListView_SelectedIndexChanged);
            m_parameterListView.HelpRequested += new HelpEventHandler(List_HelpRequested);
            m_parameterSplitter.Dock = DockStyle.Left;
            m_parameterSplitter.SplitterMoved += new SplitterEventHandler(Splitter_SplitterMoved);
            m_titleLabel.Dock = DockStyle.Top;
            m_titleLabel.TextAlign = ContentAlignment.MiddleLeft;
            m_detailListBox.Dock = DockStyle.Fill;
            m_detailListBox.Font = new Font(FontFamily.GenericMonospace, 9F);
            m_detailListBox.HorizontalScrollbar = true;
            m_detailListBox.IntegralHeight = false;

            // Docked controls are laid out last-added first, so the Fill control goes in first.
            m_detailPanel.Dock = DockStyle.Fill;
            m_detailPanel.Controls.AddRange(new Control[] {
                m_detailListBox, m_titleLabel, m_parameterSplitter, m_parameterListView });
            Controls.AddRange(new Control[] { m_detailPanel, m_messageSplitter, m_messageListView });
            Size = new Size(600, 450);
        }

        private static void SetListStyle(ListView list)
        {
            list.FullRowSelect = true;
            list.HideSelection = false;
            list.View = View.Details;
        }

        #endregion
    }
}
