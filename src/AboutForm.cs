/*
 * Fixed-size about dialog: the constructor builds the designer layout, then fills the version
 * label from the application's product version, and the OK button, which is also the accept
 * button, closes it.
 */
using System;
using System.Windows.Forms;

namespace PlayInternetAudiobook
{
    /// <summary>
    /// 关于程序窗体
    /// </summary>
    public partial class AboutForm : Form
    {
        public AboutForm()
        {
            InitializeComponent();
            lblVersion.Text = "版本: v" + Application.ProductVersion;
        }

        /// <summary>
        /// 确定按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOK_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
