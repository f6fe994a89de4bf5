/*
 * Turns a borderless window into one with its own header (icon, title, minimise, maximise and
 * close buttons) and one-pixel edge panels that take the place of the system frame. The
 * constructor builds the controls and then wires their events. Header handlers move the form and
 * edge handlers resize it. Both read fields that the mouse-down handlers fill in, so each drag
 * uses the press that started it. Derived forms put their content in panelMain and call
 * SetFormType to choose main-form or dialog behaviour and an initial window state.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace App_SignUtility
{
    public class FormBase : Form
    {
        /// <summary>
        /// Grab point in this form's client coordinates, stored on left mouse-down by both the
        /// header and border handlers and read while the mouse moves.
        /// </summary>
        private Point formMouseDown;

        /// <summary>
        /// Form position and size captured when an edge is pressed, so each resize step is computed
        /// from the start of the drag rather than adding up step by step.
        /// </summary>
        private Point formLocation;

        private Size formSize;

        private IContainer components = null;

        private Panel panelLeft;

        private Panel panelRight;

        private Panel panelTop;

        private Panel panelBottom;

        private PictureBox pictureBoxIcon;

        private Button buttonClose;

        private Button buttonMin;

        private Button buttonMax;

        private Label labelTitle;

        /// <summary>
        /// Derived forms add their content here; it fills the space left after the header and edges
        /// dock.
        /// </summary>
        protected Panel panelMain;

        protected Panel panelHeader;

        public FormBase()
        {
            InitializeComponent();
            InitializeBaseComponentEvent();
        }

        /// <summary>
        /// An empty title keeps the current label text. Main forms get the minimise and maximise
        /// buttons and working edge panels; other forms get neither and cannot be resized by their
        /// edges.
        /// </summary>
        protected void SetFormType(string title = "", bool isMainForm = false, FormWindowState formWindowState = FormWindowState.Normal)
        {
            if (!string.IsNullOrEmpty(title))
            {
                labelTitle.Text = title;
            }
            if (isMainForm)
            {
                buttonMin.Visible = true;
                buttonMax.Visible = true;
                panelTop.Enabled = true;
                panelBottom.Enabled = true;
                panelLeft.Enabled = true;
                panelRight.Enabled = true;
            }
            else if (!isMainForm)
            {
                buttonMin.Visible = false;
                buttonMax.Visible = false;
                panelTop.Enabled = false;
                panelBottom.Enabled = false;
                panelLeft.Enabled = false;
                panelRight.Enabled = false;
            }
            // Returning early leaves the maximise button's text as it is when the state already
            // matches.
            if (formWindowState == base.WindowState)
            {
                return;
            }
            if (formWindowState == FormWindowState.Maximized)
            {
                // Maximising to the working area of the form's own screen, placed from that screen's
                // origin as Windows expects, keeps a borderless maximised window off the taskbar.
                Screen screen = Screen.FromRectangle(base.Bounds);
                base.MaximumSize = new Size(screen.WorkingArea.Width, screen.WorkingArea.Height);
                base.MaximizedBounds = new Rectangle(screen.WorkingArea.X - screen.Bounds.X, screen.WorkingArea.Y - screen.Bounds.Y, screen.WorkingArea.Width, screen.WorkingArea.Height);
                base.WindowState = FormWindowState.Maximized;
                buttonMax.Text = "□";
            }
            else if (formWindowState == FormWindowState.Normal)
            {
                base.WindowState = FormWindowState.Normal;
                buttonMax.Text = "口";
            }
        }

        private void InitializeBaseComponentEvent()
        {
            buttonClose.Click += Form_Close;
            buttonMax.Click += Form_Max;
            buttonMin.Click += Form_Min;
            panelTop.MouseDown += FormBorder_MouseDown;
            panelTop.MouseMove += FormBorder_MouseMove;
            panelBottom.MouseDown += FormBorder_MouseDown;
            panelBottom.MouseMove += FormBorder_MouseMove;
            panelLeft.MouseDown += FormBorder_MouseDown;
            panelLeft.MouseMove += FormBorder_MouseMove;
            panelRight.MouseDown += FormBorder_MouseDown;
            panelRight.MouseMove += FormBorder_MouseMove;
            // Double-clicking the header or title toggles maximise where the maximise button shows.
            // Double-clicking the icon closes the form.
            panelHeader.DoubleClick += Form_Max;
            panelHeader.MouseDown += FormHeader_MouseDown;
            panelHeader.MouseMove += FormHeader_MouseMove;
            pictureBoxIcon.DoubleClick += Form_Close;
            pictureBoxIcon.MouseDown += FormHeader_MouseDown;
            pictureBoxIcon.MouseMove += FormHeader_MouseMove;
            labelTitle.DoubleClick += Form_Max;
            labelTitle.MouseDown += FormHeader_MouseDown;
            labelTitle.MouseMove += FormHeader_MouseMove;
        }

        private void Form_Min(object sender, EventArgs e)
        {
            base.WindowState = FormWindowState.Minimized;
        }

        /// <summary>
        /// Maximising needs the maximise button to be visible, so double-clicks on the header do
        /// nothing on dialog-style forms. Restoring a maximised form does not check the button, and
        /// a minimised form is left alone.
        /// </summary>
        private void Form_Max(object sender, EventArgs e)
        {
            if (base.WindowState == FormWindowState.Normal && buttonMax.Visible)
            {
                Screen screen = Screen.FromRectangle(base.Bounds);
                base.MaximumSize = new Size(screen.WorkingArea.Width, screen.WorkingArea.Height);
                base.MaximizedBounds = new Rectangle(screen.WorkingArea.X - screen.Bounds.X, screen.WorkingArea.Y - screen.Bounds.Y, screen.WorkingArea.Width, screen.WorkingArea.Height);
                base.WindowState = FormWindowState.Maximized;
                buttonMax.Text = "□";
            }
            else if (base.WindowState == FormWindowState.Maximized)
            {
                base.WindowState = FormWindowState.Normal;
                buttonMax.Text = "口";
            }
        }

        /// <summary>
        /// Protected so derived forms can hook it to their own controls. Only forms whose minimise
        /// button is shown, which SetFormType ties to main-form mode, ask the user to confirm with
        /// Yes/No before closing.
        /// </summary>
        protected void Form_Close(object sender, EventArgs e)
        {
            if (buttonMin.Visible)
            {
                if (MessageBox.Show("确定退出程序吗？", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    Close();
                }
            }
            else
            {
                Close();
            }
        }

        private void FormHeader_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                Control control = (Control)sender;
                formMouseDown = PointToClient(control.PointToScreen(e.Location));
                // Dragging restores a maximised form, so the grab keeps its share of the width.
                if (base.WindowState == FormWindowState.Maximized)
                {
                    // Scales the grab offset to the restored width using integer arithmetic. For
                    // example, a press at X 600 on a 1920-wide maximised form that restores to
                    // width 800 gives 600 * 800 / 1920 = 250.
                    formMouseDown.X = formMouseDown.X * base.RestoreBounds.Width / base.Width;
                }
            }
        }

        private void FormHeader_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Any left-button move restores Normal state first, so dragging a maximised form
                // brings it back to its restored size under the cursor.
                base.WindowState = FormWindowState.Normal;
                buttonMax.Text = "ロ";
                Top = MousePosition.Y - formMouseDown.Y;
                Left = MousePosition.X - formMouseDown.X;
            }
        }

        private void FormBorder_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Restoring before taking the size snapshot makes the resize start from the normal
                // bounds, even if the form was maximised.
                base.WindowState = FormWindowState.Normal;
                buttonMax.Text = "ロ";
                Control control = (Control)sender;
                formMouseDown = PointToClient(control.PointToScreen(e.Location));
                formSize = base.Size;
                formLocation = base.Location;
            }
        }

        private void FormBorder_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            // The edge is picked by a substring of the sender's Name and the first match wins, so
            // the edge panels' names must keep these words.
            Control control = (Control)sender;
            if (control.Name.Contains("Left"))
            {
                // Keeps the right edge fixed. With width 800, X 100 and a grab X of 0, a mouse at
                // X 80 gives 800 - 80 + 100 + 0 = 820 and Left 80, so the right edge stays at 900.
                base.Width = formSize.Width - MousePosition.X + formLocation.X + formMouseDown.X;
                Left = MousePosition.X - formMouseDown.X;
            }
            else if (control.Name.Contains("Right"))
            {
                // With width 800, X 100 and a grab X of 799, a mouse at X 949 gives 800 + 949 -
                // 100 - 799 = 850.
                base.Width = formSize.Width + MousePosition.X - formLocation.X - formMouseDown.X;
            }
            else if (control.Name.Contains("Top"))
            {
                // Works like the left edge on the vertical axis: height and Top change together so
                // the bottom edge stays in place.
                base.Height = formSize.Height - MousePosition.Y + formLocation.Y + formMouseDown.Y;
                Top = MousePosition.Y - formMouseDown.Y;
            }
            else if (control.Name.Contains("Bottom"))
            {
                base.Height = formSize.Height + MousePosition.Y - formLocation.Y - formMouseDown.Y;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Controls are added in reverse docking order. The side panels, added last, dock first and
        /// take the full height; top, header and bottom follow, and panelMain, added first, fills
        /// what remains.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(FormBase));
            panelLeft = new Panel();
            panelRight = new Panel();
            panelTop = new Panel();
            panelHeader = new Panel();
            labelTitle = new Label();
            buttonMin = new Button();
            buttonMax = new Button();
            buttonClose = new Button();
            pictureBoxIcon = new PictureBox();
            panelBottom = new Panel();
            panelMain = new Panel();
            panelHeader.SuspendLayout();
            ((ISupportInitialize)pictureBoxIcon).BeginInit();
            SuspendLayout();
            panelLeft.BackColor = Color.Transparent;
            panelLeft.Cursor = Cursors.SizeWE;
            panelLeft.Dock = DockStyle.Left;
            panelLeft.Location = new Point(0, 0);
            panelLeft.Name = "panelLeft";
            panelLeft.Size = new Size(1, 450);
            panelLeft.TabIndex = 2;
            panelRight.BackColor = Color.Transparent;
            panelRight.Cursor = Cursors.SizeWE;
            panelRight.Dock = DockStyle.Right;
            panelRight.Location = new Point(799, 0);
            panelRight.Name = "panelRight";
            panelRight.Size = new Size(1, 450);
            panelRight.TabIndex = 4;
            panelTop.BackColor = Color.Transparent;
            panelTop.Cursor = Cursors.SizeNS;
            panelTop.Dock = DockStyle.Top;
            panelTop.Location = new Point(1, 0);
            panelTop.Name = "panelTop";
            panelTop.Size = new Size(798, 1);
            panelTop.TabIndex = 7;
            panelHeader.BackColor = Color.FromArgb(1, 143, 253);
            panelHeader.Controls.Add(labelTitle);
            panelHeader.Controls.Add(buttonMin);
            panelHeader.Controls.Add(buttonMax);
            panelHeader.Controls.Add(buttonClose);
            panelHeader.Controls.Add(pictureBoxIcon);
            panelHeader.Dock = DockStyle.Top;
            panelHeader.Font = new Font("微软雅黑", 10.8f, FontStyle.Regular, GraphicsUnit.Point, 134);
            panelHeader.ForeColor = Color.White;
            panelHeader.Location = new Point(1, 1);
            panelHeader.Margin = new Padding(4);
            panelHeader.Name = "panelHeader";
            panelHeader.Size = new Size(798, 40);
            panelHeader.TabIndex = 8;
            labelTitle.AutoSize = true;
            labelTitle.BackColor = Color.Transparent;
            labelTitle.Location = new Point(58, 8);
            labelTitle.Name = "labelTitle";
            labelTitle.Size = new Size(51, 25);
            labelTitle.TabIndex = 4;
            labelTitle.Text = "Title";
            labelTitle.TextAlign = ContentAlignment.MiddleLeft;
            buttonMin.Cursor = Cursors.Hand;
            buttonMin.Dock = DockStyle.Right;
            buttonMin.FlatAppearance.BorderColor = Color.FromArgb(1, 143, 253);
            buttonMin.FlatAppearance.MouseDownBackColor = SystemColors.HotTrack;
            buttonMin.FlatAppearance.MouseOverBackColor = SystemColors.Highlight;
            buttonMin.FlatStyle = FlatStyle.Flat;
            buttonMin.Font = new Font("微软雅黑", 10.8f, FontStyle.Regular, GraphicsUnit.Point, 134);
            buttonMin.Location = new Point(678, 0);
            buttonMin.Name = "buttonMin";
            buttonMin.Size = new Size(40, 40);
            buttonMin.TabIndex = 3;
            buttonMin.Text = "＿";
            buttonMin.TextAlign = ContentAlignment.TopCenter;
            buttonMin.UseVisualStyleBackColor = false;
            buttonMax.Cursor = Cursors.Hand;
            buttonMax.Dock = DockStyle.Right;
            buttonMax.FlatAppearance.BorderColor = Color.FromArgb(1, 143, 253);
            buttonMax.FlatAppearance.MouseDownBackColor = SystemColors.HotTrack;
            buttonMax.FlatAppearance.MouseOverBackColor = SystemColors.Highlight;
            buttonMax.FlatStyle = FlatStyle.Flat;
            buttonMax.Font = new Font("微软雅黑", 10.8f, FontStyle.Regular, GraphicsUnit.Point, 134);
            buttonMax.Location = new Point(718, 0);
            buttonMax.Name = "buttonMax";
            buttonMax.Size = new Size(40, 40);
            buttonMax.TabIndex = 2;
            buttonMax.Text = "口";
            buttonMax.UseVisualStyleBackColor = false;
            buttonClose.Cursor = Cursors.Hand;
            buttonClose.Dock = DockStyle.Right;
            buttonClose.FlatAppearance.BorderColor = Color.FromArgb(1, 143, 253);
            buttonClose.FlatAppearance.MouseDownBackColor = Color.Crimson;
            buttonClose.FlatAppearance.MouseOverBackColor = Color.Red;
            buttonClose.FlatStyle = FlatStyle.Flat;
            buttonClose.Font = new Font("微软雅黑", 10.8f, FontStyle.Regular, GraphicsUnit.Point, 134);
            buttonClose.Location = new Point(758, 0);
            buttonClose.Name = "buttonClose";
            buttonClose.Size = new Size(40, 40);
            buttonClose.TabIndex = 1;
            buttonClose.Text = "╳";
            buttonClose.UseVisualStyleBackColor = false;
            pictureBoxIcon.BackColor = Color.Transparent;
            pictureBoxIcon.Image = Properties.Resources.zzhl_01;
            pictureBoxIcon.Location = new Point(0, 0);
            pictureBoxIcon.Name = "pictureBoxIcon";
            pictureBoxIcon.Size = new Size(52, 40);
            pictureBoxIcon.SizeMode = PictureBoxSizeMode.CenterImage;
            pictureBoxIcon.TabIndex = 0;
            pictureBoxIcon.TabStop = false;
            panelBottom.BackColor = Color.Transparent;
            panelBottom.Cursor = Cursors.SizeNS;
            panelBottom.Dock = DockStyle.Bottom;
            panelBottom.Location = new Point(1, 449);
            panelBottom.Name = "panelBottom";
            panelBottom.Size = new Size(798, 1);
            panelBottom.TabIndex = 9;
            panelMain.BackColor = Color.White;
            panelMain.Dock = DockStyle.Fill;
            panelMain.Location = new Point(1, 41);
            panelMain.Name = "panelMain";
            panelMain.Size = new Size(798, 408);
            panelMain.TabIndex = 10;
            AutoScaleDimensions = new SizeF(8f, 15f);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.FromArgb(221, 229, 235);
            ClientSize = new Size(800, 450);
            Controls.Add(panelMain);
            Controls.Add(panelBottom);
            Controls.Add(panelHeader);
            Controls.Add(panelTop);
            Controls.Add(panelRight);
            Controls.Add(panelLeft);
            FormBorderStyle = FormBorderStyle.None;
            Icon = (Icon)componentResourceManager.GetObject("$this.Icon");
            Name = "FormBase";
            StartPosition = FormStartPosition.CenterParent;
            Text = "FormBase";
            panelHeader.ResumeLayout(false);
            panelHeader.PerformLayout();
            ((ISupportInitialize)pictureBoxIcon).EndInit();
            ResumeLayout(false);
        }
    }
}
