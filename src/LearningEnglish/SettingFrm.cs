using System;
using System.Windows.Forms;

namespace LearningEnglish
{
    public partial class SettingFrm : Form
    {
        public SettingFrm()
        {
            InitializeComponent();

            propertyGrid1.SelectedObject = Program.Settings;
        }

        private void SettingFrm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Anything but OK drops the edits made in the grid; the caller saves after OK.
            if (DialogResult != DialogResult.OK)
                Program.Settings.Reload();
        }
    }
}
