using System.Drawing;
using System.Windows.Forms;

namespace App_SignUtility
{
    /// <summary>
    /// 状态提示框：在对话框上方显示一行状态文字
    /// </summary>
    public partial class FormStatus : Form
    {
        public FormStatus(Form owner)
        {
            InitializeComponent();

            // An owned form stays above its owner and goes with it.
            Owner = owner;
        }

        /// <summary>
        /// 显示状态文字，窗口中心位于 (x, y)
        /// </summary>
        public void ShowForm(string text, int x, int y)
        {
            labelText.Text = text;
            Location = new Point(x - Width / 2, y - Height / 2);
            Show();
        }
    }
}
