/*
 * Draws a clickable balloon holding a fixed hint: a filled body rectangle plus a triangular arrow
 * on the side set by Arrowhead, with the hint wrapped and centred inside. Body is recomputed for
 * each paint, so background and text agree. Setting Arrowhead repaints, and a click hides the
 * control.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace App_SignUtility
{
    /// <summary>
    /// 下载APP提示气泡：箭头指向 Arrowhead 一侧，单击后隐藏
    /// </summary>
    public class TipBalloonDnLdApp : UserControl
    {
        private const int ArrowSize = 12;

        private const string Hint = "请在手机应用商店搜索并下载APP，安装后打开APP扫描二维码";

        private AnchorStyles arrowhead = AnchorStyles.Bottom;

        public TipBalloonDnLdApp()
        {
            Cursor = Cursors.Hand;
            Font = new Font("微软雅黑", 10.2F, FontStyle.Regular, GraphicsUnit.Point, 134);
            ForeColor = Color.FromArgb(51, 51, 51);
            Click += new EventHandler(TipBalloonDnLdApp_Click);
        }

        /// <summary>
        /// 箭头所在的一侧
        /// </summary>
        public AnchorStyles Arrowhead
        {
            get { return arrowhead; }
            set { arrowhead = value; Invalidate(); }
        }

        /// <summary>
        /// The balloon's body: the client area less a strip for the arrow on the Arrowhead side.
        /// </summary>
        private Rectangle Body
        {
            get
            {
                Rectangle body = ClientRectangle;
                // Top, Left and Right take a 12-pixel strip from their own side; Bottom and any
                // other value, including combined flags, take it from the bottom.
                if (arrowhead == AnchorStyles.Top) { body.Y += ArrowSize; body.Height -= ArrowSize; }
                else if (arrowhead == AnchorStyles.Left) { body.X += ArrowSize; body.Width -= ArrowSize; }
                else if (arrowhead == AnchorStyles.Right) body.Width -= ArrowSize;
                else body.Height -= ArrowSize;
                return body;
            }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // Painting the parent's colour first makes the area outside body and arrow blend with
            // what lies behind.
            e.Graphics.Clear(Parent == null ? SystemColors.Control : Parent.BackColor);
            Rectangle body = Body;
            // The arrow is a triangle 24 pixels wide at its base on the body edge, centred on that
            // side, with its tip at the control's edge. For a 200 by 100 control pointing down,
            // the body is 88 high and the points are (88,88), (100,100) and (112,88).
            int x = Width / 2, y = Height / 2;
            Point[] arrow;
            if (arrowhead == AnchorStyles.Top) arrow = new[] { new Point(x - ArrowSize, body.Top), new Point(x, 0), new Point(x + ArrowSize, body.Top) };
            else if (arrowhead == AnchorStyles.Left) arrow = new[] { new Point(body.Left, y - ArrowSize), new Point(0, y), new Point(body.Left, y + ArrowSize) };
            else if (arrowhead == AnchorStyles.Right) arrow = new[] { new Point(body.Right, y - ArrowSize), new Point(Width, y), new Point(body.Right, y + ArrowSize) };
            else arrow = new[] { new Point(x - ArrowSize, body.Bottom), new Point(x, Height), new Point(x + ArrowSize, body.Bottom) };
            using (GraphicsPath path = new GraphicsPath(FillMode.Winding))
            using (Brush brush = new SolidBrush(BackColor))
            {
                path.AddRectangle(body);
                path.AddPolygon(arrow);
                e.Graphics.FillPath(brush, path);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Rectangle body = Body;
            // The text keeps a 16-pixel margin inside the body on every side.
            body.Inflate(-16, -16);
            TextRenderer.DrawText(e.Graphics, Hint, Font, body, ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
        }

        private void TipBalloonDnLdApp_Click(object sender, EventArgs e)
        {
            // The balloon covers the QR code, so a click on it puts it away.
            Visible = false;
        }
    }
}
