/*
 * An About dialog whose label shows the product name with the running application's
 * ProductVersion.
 */
using System;
using System.Windows.Forms;

namespace LearningEnglish
{
    public partial class AboutFrm : Form
    {
        public AboutFrm()
        {
            InitializeComponent();

            版本Label.Text = "LearningEnglish V" + Application.ProductVersion;
        }
    }
}
