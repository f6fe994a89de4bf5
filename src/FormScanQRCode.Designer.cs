namespace App_SignUtility
{
    partial class FormScanQRCode
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.labelRemark = new System.Windows.Forms.Label();
            this.pbxQRCode = new System.Windows.Forms.PictureBox();
            this.labelStatus = new System.Windows.Forms.Label();
            this.pbxQRCodeStatus = new System.Windows.Forms.PictureBox();
            this.labelRefresh = new System.Windows.Forms.Label();
            this.labelAppUrl = new System.Windows.Forms.LinkLabel();
            this.tipBalloonDnLdApp1 = new App_SignUtility.TipBalloonDnLdApp();
            this.panelStatus = new System.Windows.Forms.Panel();
            this.labelStatusPre = new System.Windows.Forms.Label();
            this.panelMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbxQRCode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxQRCodeStatus)).BeginInit();
            this.panelStatus.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelMain
            // 
            this.panelMain.Controls.Add(this.panelStatus);
            this.panelMain.Controls.Add(this.tipBalloonDnLdApp1);
            this.panelMain.Controls.Add(this.labelRefresh);
            this.panelMain.Controls.Add(this.pbxQRCodeStatus);
            this.panelMain.Controls.Add(this.pbxQRCode);
            this.panelMain.Controls.Add(this.labelRemark);
            this.panelMain.Size = new System.Drawing.Size(478, 446);
            // 
            // panelHeader
            // 
            this.panelHeader.Size = new System.Drawing.Size(478, 40);
            // 
            // labelRemark
            // 
            this.labelRemark.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelRemark.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.labelRemark.Location = new System.Drawing.Point(53, 394);
            this.labelRemark.MaximumSize = new System.Drawing.Size(472, 50);
            this.labelRemark.Name = "labelRemark";
            this.labelRemark.Size = new System.Drawing.Size(391, 50);
            this.labelRemark.TabIndex = 0;
            this.labelRemark.Text = "注意：签与撤同一印章的账号必须一致，且证书补发后不可撤章，只能使用未签章文件重新签章。";
            this.labelRemark.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelRemark.Visible = false;
            // 
            // pbxQRCode
            // 
            this.pbxQRCode.BackColor = System.Drawing.Color.Transparent;
            this.pbxQRCode.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pbxQRCode.Cursor = System.Windows.Forms.Cursors.Default;
            this.pbxQRCode.Location = new System.Drawing.Point(103, 66);
            this.pbxQRCode.Name = "pbxQRCode";
            this.pbxQRCode.Size = new System.Drawing.Size(270, 270);
            this.pbxQRCode.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbxQRCode.TabIndex = 1;
            this.pbxQRCode.TabStop = false;
            // 
            // labelStatus
            // 
            this.labelStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelStatus.Font = new System.Drawing.Font("微软雅黑", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelStatus.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.labelStatus.Location = new System.Drawing.Point(293, 0);
            this.labelStatus.MaximumSize = new System.Drawing.Size(472, 25);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new System.Drawing.Size(179, 25);
            this.labelStatus.TabIndex = 5;
            this.labelStatus.Text = "扫描二维码";
            this.labelStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pbxQRCodeStatus
            // 
            this.pbxQRCodeStatus.Image = global::App_SignUtility.Properties.Resources.qr_scanned;
            this.pbxQRCodeStatus.Location = new System.Drawing.Point(99, 62);
            this.pbxQRCodeStatus.Name = "pbxQRCodeStatus";
            this.pbxQRCodeStatus.Size = new System.Drawing.Size(275, 295);
            this.pbxQRCodeStatus.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbxQRCodeStatus.TabIndex = 6;
            this.pbxQRCodeStatus.TabStop = false;
            this.pbxQRCodeStatus.Visible = false;
            // 
            // labelRefresh
            // 
            this.labelRefresh.AutoSize = true;
            this.labelRefresh.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labelRefresh.Font = new System.Drawing.Font("微软雅黑", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelRefresh.ForeColor = System.Drawing.Color.MediumBlue;
            this.labelRefresh.Location = new System.Drawing.Point(203, 29);
            this.labelRefresh.Name = "labelRefresh";
            this.labelRefresh.Size = new System.Drawing.Size(65, 33);
            this.labelRefresh.TabIndex = 7;
            this.labelRefresh.Text = "刷新";
            // 
            // labelAppUrl
            // 
            this.labelAppUrl.ActiveLinkColor = System.Drawing.SystemColors.Highlight;
            this.labelAppUrl.AutoSize = true;
            this.labelAppUrl.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labelAppUrl.Dock = System.Windows.Forms.DockStyle.Left;
            this.labelAppUrl.Font = new System.Drawing.Font("微软雅黑", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelAppUrl.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.labelAppUrl.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(65)))), ((int)(((byte)(137)))), ((int)(((byte)(235)))));
            this.labelAppUrl.Location = new System.Drawing.Point(160, 0);
            this.labelAppUrl.Name = "labelAppUrl";
            this.labelAppUrl.Size = new System.Drawing.Size(133, 23);
            this.labelAppUrl.TabIndex = 8;
            this.labelAppUrl.TabStop = true;
            this.labelAppUrl.Text = "CA共享互认APP";
            // 
            // tipBalloonDnLdApp1
            // 
            this.tipBalloonDnLdApp1.Arrowhead = System.Windows.Forms.AnchorStyles.Bottom;
            this.tipBalloonDnLdApp1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(224)))), ((int)(((byte)(226)))));
            this.tipBalloonDnLdApp1.Location = new System.Drawing.Point(103, 76);
            this.tipBalloonDnLdApp1.Name = "tipBalloonDnLdApp1";
            this.tipBalloonDnLdApp1.Size = new System.Drawing.Size(267, 281);
            this.tipBalloonDnLdApp1.TabIndex = 9;
            this.tipBalloonDnLdApp1.Visible = false;
            // 
            // panelStatus
            // 
            this.panelStatus.Controls.Add(this.labelStatus);
            this.panelStatus.Controls.Add(this.labelAppUrl);
            this.panelStatus.Controls.Add(this.labelStatusPre);
            this.panelStatus.Location = new System.Drawing.Point(3, 358);
            this.panelStatus.Name = "panelStatus";
            this.panelStatus.Size = new System.Drawing.Size(472, 27);
            this.panelStatus.TabIndex = 10;
            // 
            // labelStatusPre
            // 
            this.labelStatusPre.Dock = System.Windows.Forms.DockStyle.Left;
            this.labelStatusPre.Font = new System.Drawing.Font("微软雅黑", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelStatusPre.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.labelStatusPre.Location = new System.Drawing.Point(0, 0);
            this.labelStatusPre.MaximumSize = new System.Drawing.Size(472, 25);
            this.labelStatusPre.Name = "labelStatusPre";
            this.labelStatusPre.Size = new System.Drawing.Size(160, 25);
            this.labelStatusPre.TabIndex = 6;
            this.labelStatusPre.Text = "请使用";
            this.labelStatusPre.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // FormScanQRCode
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(229)))), ((int)(((byte)(235)))));
            this.ClientSize = new System.Drawing.Size(480, 488);
            this.Name = "FormScanQRCode";
            this.ShowInTaskbar = false;
            this.Text = "FormScanQRCode";
            this.panelMain.ResumeLayout(false);
            this.panelMain.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbxQRCode)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxQRCodeStatus)).EndInit();
            this.panelStatus.ResumeLayout(false);
            this.panelStatus.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        public zzhlapp_client.Business.ScanQRHelper scanQRCode;
        public FormStatus formStatus;
        public zzhlapp_client.Business.QRCodeType qRCodeType;
        private System.Windows.Forms.PictureBox pbxQRCode;
        private System.Windows.Forms.Label labelRemark;
        private System.Windows.Forms.Label labelStatus;
        private System.Windows.Forms.PictureBox pbxQRCodeStatus;
        private System.Windows.Forms.Label labelRefresh;
        private System.Windows.Forms.LinkLabel labelAppUrl;
        private TipBalloonDnLdApp tipBalloonDnLdApp1;
        private System.Windows.Forms.Panel panelStatus;
        private System.Windows.Forms.Label labelStatusPre;
    }
}
