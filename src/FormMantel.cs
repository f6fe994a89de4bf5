/*
 * A borderless, 30%-opaque dark gray form with no taskbar entry, placed over the exact screen
 * rectangle passed to its constructor.
 */
using System.Drawing;
using System.Windows.Forms;

namespace App_SignUtility
{
    public partial class FormMantel : Form
    {
        public FormMantel(int x, int y, int width, int height)
        {
            InitializeComponent();

            Location = new System.Drawing.Point(x, y);
            Size = new Size(width, height);
        }
    }
}
