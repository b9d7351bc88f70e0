// Stand-in for the shared InternalUtils.WinForms library, which is not available: a plain About
// box with the members the viewer sets. See README.md.
using System.Windows.Forms;

namespace Agilent.TMFramework.InternalUtils.WinForms
{
    public class AboutBoxForm : System.Windows.Forms.Form
    {
        private PictureBox m_pictureBox = new PictureBox();
        private Label m_aboutTextLabel = new Label();
        private Label m_versionInfoLabel = new Label();
        private Button m_okButton = new Button();

        public AboutBoxForm()
        {
            InitializeComponent();
        }

        public PictureBox PictureBox
        {
            get { return m_pictureBox; }
        }

        public string AboutText
        {
            get { return m_aboutTextLabel.Text; }
            set { m_aboutTextLabel.Text = value; }
        }

        public string VersionInfo
        {
            get { return m_versionInfoLabel.Text; }
            set { m_versionInfoLabel.Text = value; }
        }

        #region Layout

        private void InitializeComponent()
        {
            m_pictureBox.SetBounds(12, 12, 64, 64);
            m_pictureBox.SizeMode = PictureBoxSizeMode.StretchImage;
            m_aboutTextLabel.SetBounds(88, 12, 300, 90);
            m_versionInfoLabel.SetBounds(88, 106, 300, 24);
            m_okButton.DialogResult = DialogResult.OK;
            m_okButton.SetBounds(313, 138, 75, 25);
            m_okButton.Text = "OK";
            AcceptButton = m_okButton;
            CancelButton = m_okButton;
            ClientSize = new System.Drawing.Size(400, 175);
            Controls.AddRange(new Control[] { m_pictureBox, m_aboutTextLabel, m_versionInfoLabel, m_okButton });
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
        }

        #endregion
    }
}
