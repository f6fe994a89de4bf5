/*
 * Shows a QR code dialog for signing, withdrawing a signature, logging in or encrypting, with
 * buyer and expert variants of some of these. Each constructor differs only in its DTO type,
 * default title, whether the remark label shows, and which QRCodeType it records. All of them
 * build a FormStatus overlay and a ScanQRHelper that is given both picture boxes, then wire the
 * events. When the form loads, it subscribes to the helper's events and starts polling. The
 * helper's loading, timeout, loaded and scanned events then update the status line and the
 * overlay. When scanning ends, the helper's Result becomes this form's DialogResult, or the form
 * closes if the Result is Abort.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using zzhlapp_client.Business;
using zzhlapp_client.Business.Dto;

namespace App_SignUtility
{
    /// <summary>
    /// 扫码扫描
    /// </summary>
    public partial class FormScanQRCode : FormBase
    {
        /// <summary>
        /// 创建扫码签章
        /// </summary>
        /// <param name="serviceUrl"></param>
        /// <param name="qRCodeDto"></param>
        /// <param name="title"></param>
        public FormScanQRCode(string serviceUrl, SignQRCodeDto qRCodeDto, string title = "扫码签章")
        {
            InitializeComponent();

            // The overlay must exist before any handler runs, because every handler and the Move
            // event use formStatus.
            formStatus = new FormStatus(this);
            SetFormType(title, false);
            this.Text = title;

            // The helper is built from the DTO and the two picture boxes; every later event and
            // the refresh label go through this instance.
            scanQRCode = new ScanQRHelper(serviceUrl, qRCodeDto, pbxQRCode, pbxQRCodeStatus);

            // This must come after the helper is created, because binding the refresh click
            // creates a delegate on scanQRCode, and a null target throws there.
            InitializeComponentEvent();

            // qRCodeType picks the overlay message and status text in ScanQRCode_OnQRScanned; it
            // is read only after Load, so setting it last is enough.
            qRCodeType = QRCodeType.NoIdentitySign;
        }

        /// <summary>
        /// 创建扫码撤章
        /// </summary>
        /// <param name="serviceUrl"></param>
        /// <param name="qRCodeDto"></param>
        public FormScanQRCode(string serviceUrl, RemoveSignQRCodeDto qRCodeDto, string title = "扫码撤章")
        {
            InitializeComponent();

            formStatus = new FormStatus(this);
            SetFormType(title, false);
            this.Text = title;

            // Only the withdraw variants show the red remark about withdrawing a seal.
            labelRemark.Visible = true;

            scanQRCode = new ScanQRHelper(serviceUrl, qRCodeDto, pbxQRCode, pbxQRCodeStatus);

            InitializeComponentEvent();

            qRCodeType = QRCodeType.WithdrawSign;
        }

        /// <summary>
        /// 创建扫码登录
        /// </summary>
        /// <param name="serviceUrl"></param>
        /// <param name="qRCodeDto"></param>
        /// <param name="title">标题</param>
        public FormScanQRCode(string serviceUrl, LoginQRCodeDto qRCodeDto, string title = "扫码登录")
        {
            InitializeComponent();

            formStatus = new FormStatus(this);
            SetFormType(title, false);
            this.Text = title;

            scanQRCode = new ScanQRHelper(serviceUrl, qRCodeDto, pbxQRCode, pbxQRCodeStatus);

            InitializeComponentEvent();

            qRCodeType = QRCodeType.Login;
        }

        /// <summary>
        /// 创建扫码加密
        /// </summary>
        /// <param name="serviceUrl">地址</param>
        /// <param name="qRCodeDto">二维码参数</param>
        /// <param name="title">标题</param>
        public FormScanQRCode(string serviceUrl, EncryptQRCodeDto qRCodeDto, string title = "扫码加密")
        {
            InitializeComponent();

            formStatus = new FormStatus(this);
            SetFormType(title, false);
            this.Text = title;

            scanQRCode = new ScanQRHelper(serviceUrl, qRCodeDto, pbxQRCode, pbxQRCodeStatus);

            InitializeComponentEvent();

            qRCodeType = QRCodeType.AsymmetricEncrypt;
        }

        /// <summary>
        /// 创建扫码签章 买家
        /// </summary>
        /// <param name="serviceUrl"></param>
        /// <param name="qRCodeDto"></param>
        public FormScanQRCode(string serviceUrl, BuyerSignQRCodeDto qRCodeDto, string title = "扫码签章")
        {
            InitializeComponent();

            formStatus = new FormStatus(this);
            SetFormType(title, false);
            this.Text = title;

            scanQRCode = new ScanQRHelper(serviceUrl, qRCodeDto, pbxQRCode, pbxQRCodeStatus);

            InitializeComponentEvent();

            // Buyer signing reuses NoIdentitySign, so it gets the same scanned-state texts as
            // ordinary signing.
            qRCodeType = QRCodeType.NoIdentitySign;
        }

        /// <summary>
        /// 创建扫码撤章 买家
        /// </summary>
        /// <param name="serviceUrl"></param>
        /// <param name="qRCodeDto"></param>
        public FormScanQRCode(string serviceUrl, BuyerRemoveSignQRCodeDto qRCodeDto, string title = "扫码撤章")
        {
            InitializeComponent();

            formStatus = new FormStatus(this);
            SetFormType(title, false);
            this.Text = title;

            labelRemark.Visible = true;

            scanQRCode = new ScanQRHelper(serviceUrl, qRCodeDto, pbxQRCode, pbxQRCodeStatus);

            InitializeComponentEvent();

            qRCodeType = QRCodeType.WithdrawSign;
        }

        /// <summary>
        /// 创建扫码登录 买家
        /// </summary>
        /// <param name="serviceUrl"></param>
        /// <param name="qRCodeDto"></param>
        /// <param name="title">标题</param>
        public FormScanQRCode(string serviceUrl, BuyerLoginQRCodeDto qRCodeDto, string title = "扫码登录")
        {
            InitializeComponent();

            formStatus = new FormStatus(this);
            SetFormType(title, false);
            this.Text = title;

            scanQRCode = new ScanQRHelper(serviceUrl, qRCodeDto, pbxQRCode, pbxQRCodeStatus);

            InitializeComponentEvent();

            qRCodeType = QRCodeType.Login;
        }

        /// <summary>
        /// 创建扫码签章 专家
        /// </summary>
        /// <param name="serviceUrl"></param>
        /// <param name="qRCodeDto"></param>
        public FormScanQRCode(string serviceUrl, ExpertSignQRCodeDto qRCodeDto, string title = "扫码签章")
        {
            InitializeComponent();

            formStatus = new FormStatus(this);
            SetFormType(title, false);
            this.Text = title;

            scanQRCode = new ScanQRHelper(serviceUrl, qRCodeDto, pbxQRCode, pbxQRCodeStatus);

            InitializeComponentEvent();

            // Expert signing also maps to NoIdentitySign, just like the plain and buyer signing
            // constructors.
            qRCodeType = QRCodeType.NoIdentitySign;
        }

        /// <summary>
        /// 创建扫码撤章 专家
        /// </summary>
        /// <param name="serviceUrl"></param>
        /// <param name="qRCodeDto"></param>
        public FormScanQRCode(string serviceUrl, ExpertRemoveSignQRCodeDto qRCodeDto, string title = "扫码撤章")
        {
            InitializeComponent();

            formStatus = new FormStatus(this);
            SetFormType(title, false);
            this.Text = title;

            labelRemark.Visible = true;

            scanQRCode = new ScanQRHelper(serviceUrl, qRCodeDto, pbxQRCode, pbxQRCodeStatus);

            InitializeComponentEvent();

            // Every withdraw variant, whether plain, buyer or expert, records WithdrawSign and
            // shows the remark label.
            qRCodeType = QRCodeType.WithdrawSign;
        }

        /// <summary>
        /// 创建扫码登录 专家
        /// </summary>
        /// <param name="serviceUrl"></param>
        /// <param name="qRCodeDto"></param>
        /// <param name="title">标题</param>
        public FormScanQRCode(string serviceUrl, ExpertLoginQRCodeDto qRCodeDto, string title = "扫码登录")
        {
            InitializeComponent();

            formStatus = new FormStatus(this);
            SetFormType(title, false);
            this.Text = title;

            scanQRCode = new ScanQRHelper(serviceUrl, qRCodeDto, pbxQRCode, pbxQRCodeStatus);

            InitializeComponentEvent();

            qRCodeType = QRCodeType.Login;
        }

        /// <summary>
        /// 初始化事件
        /// </summary>
        private void InitializeComponentEvent()
        {
            // Helper events are hooked and polling starts only in Load, so nothing polls until the
            // form is first shown.
            this.Load += new EventHandler(FormScanQRCode_Load);
            // Clicking the refresh label goes straight to the helper's own handler; this form adds
            // nothing to a refresh.
            labelRefresh.Click += new EventHandler(scanQRCode.PbxQRCode_Click);
            // FormClosed stops scanning, so polling does not go on after the dialog is gone.
            this.FormClosed += new FormClosedEventHandler(FormScanQRCode_FormClosed);
            //窗口位置发生变化
            this.Move += new EventHandler(FormScanQRCode_Move);
            // The app-name link only reveals the download balloon; no code here hides it again.
            labelAppUrl.Click += new EventHandler(LabelAppUrl_Click);
        }

        /// <summary>
        /// 窗口位置移动
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormScanQRCode_Move(object sender, EventArgs e)
        {
            // Keeps the overlay centred on the form and 60 pixels lower. For example, with the
            // form at (100,200), size 480x488 and an overlay of 200x80: X = 100+240-100 = 240 and
            // Y = 200+244-40+60 = 464.
            formStatus.Location = new Point(Location.X + Width / 2 - formStatus.Width / 2, Location.Y + Height / 2 - formStatus.Height / 2 + 60);
        }

        /// <summary>
        /// 扫描窗口加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormScanQRCode_Load(object sender, EventArgs e)
        {
            //正在加载二维码
            scanQRCode.OnQRLoading += new EventHandler(ScanQRCode_OnQRLoading);

            //二维码已失效
            scanQRCode.OnQRTimeout += new EventHandler(ScanQRCode_OnQRTimeout);

            //加载完成
            scanQRCode.OnQRLoaded += new EventHandler(ScanQRCode_OnQRLoaded);

            //已扫描
            scanQRCode.OnQRScanned += new EventHandler(ScanQRCode_OnQRScanned);

            //加载并轮询
            scanQRCode.QRCodeLoad(3000, null, ScanQRCode_OnQRScanOver);

            // The value of appVersion picks which app name the link shows; any value other than 1
            // or 2 keeps the shared CA app name from the designer.
            if (scanQRCode.appVersion == 1) labelAppUrl.Text = "互连招标APP";
            else if (scanQRCode.appVersion == 2) labelAppUrl.Text = "互连专家APP";
            else labelAppUrl.Text = "CA共享互认APP";
        }

        /// <summary>
        /// 扫码结束
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ScanQRCode_OnQRScanOver(object sender, EventArgs e)
        {
            // Each helper callback is wrapped the same way: the exception message goes into
            // scanQRCode.ErrorDesc and is logged, so a failure in a UI update never reaches the
            // helper.
            try
            {
                //发生异常关闭窗口
                if (scanQRCode.Result == DialogResult.Abort)
                {
                    // On Abort the form waits half a second before closing, and only if its window
                    // handle still exists.
                    Thread.Sleep(500);

                    // Close is skipped when there is no handle, for example after the form is
                    // already gone.
                    if (IsHandleCreated) this.Close();
                }
                else
                {
                    //使用Result 与界面调用方法相统一
                    this.DialogResult = scanQRCode.Result;
                }
            }
            catch (Exception ex)
            {
                scanQRCode.ErrorDesc = ex.Message;
                LogHelper.LogException(ex);
            }
        }

        /// <summary>
        /// 正在加载二维码
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ScanQRCode_OnQRLoading(object sender, EventArgs e)
        {
            // Assigning DialogResult on the other branch closes the form when it was opened with
            // ShowDialog, so the caller reads the same Result the helper produced.
            try
            {
                // The link is hidden only after a timeout or a scan. Restoring the three docked
                // labels here brings back the "please use [app] to scan" line when a new code
                // starts loading.
                if (!labelAppUrl.Visible)
                {
                    labelStatusPre.Text = "请使用";
                    labelAppUrl.Visible = true;
                    labelStatus.Text = "扫描二维码";
                }

                // The overlay is placed at the form's centre with no extra offset; the Move
                // handler later shifts it 60 pixels down.
                formStatus.ShowForm("正在加载二维码...", Location.X + Width / 2, Location.Y + Height / 2);
            }
            catch (Exception ex)
            {
                scanQRCode.ErrorDesc = ex.Message;
                LogHelper.LogException(ex);
            }
        }

        /// <summary>
        /// 二维码已失效
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ScanQRCode_OnQRTimeout(object sender, EventArgs e)
        {
            try
            {
                // The prefix is cleared and the link hidden, so the status strip shows only the
                // expiry text; the overlay is hidden so it cannot cover the expired code.
                labelStatusPre.Text = "";
                labelStatus.Text = "二维码已失效";
                labelAppUrl.Visible = false;
                formStatus.Hide();
            }
            catch (Exception ex)
            {
                scanQRCode.ErrorDesc = ex.Message;
                LogHelper.LogException(ex);
            }
        }

        /// <summary>
        /// 二维码已加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ScanQRCode_OnQRLoaded(object sender, EventArgs e)
        {
            try
            {
                // The overlay is hidden once the code image is ready; the status labels keep the
                // text set during loading.
                formStatus.Hide();
            }
            catch (Exception ex)
            {
                scanQRCode.ErrorDesc = ex.Message;
                LogHelper.LogException(ex);
            }
        }

        /// <summary>
        /// 二维码已扫描
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ScanQRCode_OnQRScanned(object sender, EventArgs e)
        {
            try
            {
                // The prefix, the hidden link and labelStatus together read as a single
                // instruction about what to pick in the app.
                labelStatusPre.Text = "请选择";
                labelAppUrl.Visible = false;

                // Each branch sets the overlay message and the status suffix for its type. A type
                // outside these four keeps the old status text and shows no overlay.
                if (qRCodeType == QRCodeType.AsymmetricEncrypt)
                {
                    // The overlay sits 50 pixels below the centre, leaving the top of the code
                    // area visible while user data is fetched.
                    formStatus.ShowForm("正在获取加密公钥...", Location.X + Width / 2, Location.Y + Height / 2 + 50);
                    labelStatus.Text = "加密身份/证书，输入密码";
                }
                else if (qRCodeType == QRCodeType.Login)
                {
                    formStatus.ShowForm("正在获取用户信息...", Location.X + Width / 2, Location.Y + Height / 2 + 50);
                    labelStatus.Text = "登录身份/证书，输入密码";
                }
                else if (qRCodeType == QRCodeType.WithdrawSign)
                {
                    formStatus.ShowForm("正在获取撤章信息...", Location.X + Width / 2, Location.Y + Height / 2 + 50);
                    labelStatus.Text = "撤章证书，输入密码";
                }
                else if (qRCodeType == QRCodeType.NoIdentitySign)
                {
                    formStatus.ShowForm("正在获取签章用户...", Location.X + Width / 2, Location.Y + Height / 2 + 50);
                    labelStatus.Text = "签章身份/证书，输入密码";
                }
            }
            catch (Exception ex)
            {
                scanQRCode.ErrorDesc = ex.Message;
                LogHelper.LogException(ex);
            }
        }

        /// <summary>
        /// 扫码窗口关闭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormScanQRCode_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                // Scanning stops before the overlay is hidden, so no late helper event can show
                // the overlay again on a closed form.
                scanQRCode.StopScanning();
                formStatus.Hide();
            }
            catch (Exception ex)
            {
                scanQRCode.ErrorDesc = ex.Message;
                LogHelper.LogException(ex);
            }
        }

        private void LabelAppUrl_Click(object sender, EventArgs e)
        {
            // The balloon starts hidden in the designer and sits over the QR area.
            tipBalloonDnLdApp1.Visible = true;
        }
    }
}
