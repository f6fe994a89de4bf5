/*
 * Drives each scan flow end to end. A dialog for one request runs against a SignService on a free
 * loopback port, and timed steps on the UI thread wait for the dialog's state, read its texts and
 * play the phone over HTTP. xUnit makes a new instance per test, so each test gets its own
 * service, which Dispose stops. Assertions on the service's recorded requests check the JSON the
 * helper sent.
 */
using System;
using System.Drawing;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using zzhlapp_client.Business.Dto;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace App_SignUtility.Tests
{
    /// <summary>
    /// The scan flows, each through FormScanQRCode shown as a dialog against the stand-in service,
    /// with the test playing the phone app over HTTP.
    /// </summary>
    public class ScanQRCodeTests : IDisposable
    {
        private SignService.SignService service;

        private string url;

        public ScanQRCodeTests()
        {
            StartService(120);
        }

        public void Dispose()
        {
            service.Stop();
        }

        private void StartService(int expirySeconds)
        {
            // StartService can be called again within a test, as the expiry test does with
            // one-second codes; the earlier service is stopped first.
            service?.Stop();
            url = FreeUrl();
            service = new SignService.SignService(url, expirySeconds);
            service.Start();
        }

        internal static string FreeUrl()
        {
            // Port 0 lets the system choose an unused port. The probe is released so the service
            // can bind it, and with nothing bound the address gets no answer.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return "http://127.0.0.1:" + port + "/";
        }

        /// <summary>
        /// Shows the dialog; every 100 ms the next step runs on the UI thread until it returns
        /// true. A dialog still open 20 s on is closed and the test fails, so a broken flow
        /// does not hang.
        /// </summary>
        internal static DialogResult ShowDialog(Form form, params Func<bool>[] steps)
        {
            // done indexes the step being waited on; a step is retried on each tick until it
            // returns true, then the next one is tried.
            int done = 0;
            Exception failure = null;
            bool timedOut = false;
            DateTime end = DateTime.Now.AddSeconds(20);
            using (Timer timer = new Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    try
                    {
                        // Once every step has passed, ticks only check the deadline, so the dialog
                        // must close by itself or a step must close it. With no steps the test
                        // simply waits for that.
                        if (done < steps.Length && steps[done]()) done++;
                        else if (DateTime.Now > end)
                        {
                            timedOut = true;
                            form.Close();
                        }
                    }
                    catch (Exception ex)
                    {
                        // An exception from a step closes the dialog and is rethrown once
                        // ShowDialog returns, so it surfaces as the test's own failure.
                        failure = ex;
                        form.Close();
                    }
                };
                timer.Start();
                // ShowDialog runs its message loop on this thread, which lets the Forms timer tick
                // while the dialog is open.
                DialogResult result = form.ShowDialog();
                if (failure != null) throw failure;
                Assert.Equal(steps.Length, done);
                Assert.False(timedOut, "the dialog did not close");
                return result;
            }
        }

        internal static T Find<T>(Control parent, string name) where T : Control
        {
            // Searches all descendants and takes the first match; a missing name throws rather
            // than returning null.
            return (T)parent.Controls.Find(name, true)[0];
        }

        internal static void Click(Control control)
        {
            // Raises Click through the protected OnClick, which works for labels and custom
            // controls that have no PerformClick.
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { EventArgs.Empty });
        }

        private static bool Loaded(Form form)
        {
            return Find<PictureBox>(form, "pbxQRCode").Image != null;
        }

        private static bool Scanned(Form form)
        {
            return Find<PictureBox>(form, "pbxQRCodeStatus").Visible;
        }

        /// <summary>Prompt below the code, as the user reads it.</summary>
        private static string Prompt(Form form)
        {
            LinkLabel link = Find<LinkLabel>(form, "labelAppUrl");
            // The link part counts only while visible, so the prompt matches what is on screen.
            return Find<Label>(form, "labelStatusPre").Text + (link.Visible ? link.Text : "") + Find<Label>(form, "labelStatus").Text;
        }

        private static string StatusBox(FormScanQRCode form)
        {
            // Null while the box is hidden, so a step testing for non-null waits until it appears.
            return form.formStatus.Visible ? Find<Label>(form.formStatus, "labelText").Text : null;
        }

        /// <summary>Plays the phone app on the newest code.</summary>
        private bool Phone(string action, string answer = "")
        {
            string id;
            // The service adds codes under this same lock on its own thread.
            lock (service.Codes)
            {
                id = service.Codes[service.Codes.Count - 1].Id;
            }
            using (WebClient client = new WebClient())
            {
                // A POST to /qrcode/{id}/{action}. On confirm the body becomes the code's result,
                // and an error status such as 410 for an expired code throws.
                client.UploadString(url + "qrcode/" + id + "/" + action, answer);
            }
            // Returning true lets Phone close a step's && chain, so the step counts as done once
            // the call is made.
            return true;
        }

        [Fact]
        public void SignIsScannedThenConfirmedAndReturnsThePhonesAnswer()
        {
            FormScanQRCode form = new FormScanQRCode(url, new SignQRCodeDto { FileName = "contract.pdf", FileHash = "9f86d081" });
            string prompt = null, statusBox = null;

            // Step one waits for the code and scans it. Step two waits for the scanned view,
            // captures the prompt and status box, then confirms, which closes the dialog with OK.
            DialogResult result = ShowDialog(form,
                () => Loaded(form) && Phone("scan"),
                () => Scanned(form) && (prompt = Prompt(form)) != null && (statusBox = StatusBox(form)) != null && Phone("confirm", "{\"signed\":true}"));

            Assert.Equal(DialogResult.OK, result);
            Assert.Equal("{\"signed\":true}", form.scanQRCode.ResultData);
            Assert.Equal("请选择签章身份/证书，输入密码", prompt);
            Assert.Equal("正在获取签章用户...", statusBox);
            Assert.Contains("\"business\":\"sign\",\"appVersion\":0,\"data\":{\"FileName\":\"contract.pdf\",\"FileHash\":\"9f86d081\"}", service.Codes[0].Request);
        }

        [Fact]
        public void WithdrawShowsTheRemarkAndACancelOnThePhoneCancelsTheDialog()
        {
            FormScanQRCode form = new FormScanQRCode(url, new RemoveSignQRCodeDto { FileName = "contract.pdf", SealId = "seal-7" });
            string prompt = null;
            bool remark = false;

            // The remark label is read after the scan, and the phone's cancel ends the dialog with
            // Cancel.
            DialogResult result = ShowDialog(form,
                () => Loaded(form) && Phone("scan"),
                () => Scanned(form) && (prompt = Prompt(form)) != null && (remark = Find<Label>(form, "labelRemark").Visible) && Phone("cancel"));

            Assert.Equal(DialogResult.Cancel, result);
            Assert.Equal(DialogResult.Cancel, form.scanQRCode.Result);
            Assert.True(remark);
            Assert.Equal("请选择撤章证书，输入密码", prompt);
            Assert.Contains("\"business\":\"removeSign\"", service.Codes[0].Request);
            Assert.Contains("\"SealId\":\"seal-7\"", service.Codes[0].Request);
        }

        [Theory]
        [InlineData("login", "请选择登录身份/证书，输入密码", "正在获取用户信息...")]
        [InlineData("encrypt", "请选择加密身份/证书，输入密码", "正在获取加密公钥...")]
        public void LoginAndEncryptShowTheirOwnTextsOnceScanned(string business, string expectedPrompt, string expectedStatusBox)
        {
            FormScanQRCode form = business == "login" ? new FormScanQRCode(url, new LoginQRCodeDto()) : new FormScanQRCode(url, new EncryptQRCodeDto());
            string prompt = null, statusBox = null;

            ShowDialog(form,
                () => Loaded(form) && Phone("scan"),
                () => Scanned(form) && (prompt = Prompt(form)) != null && (statusBox = StatusBox(form)) != null && Phone("cancel"));

            Assert.Equal(expectedPrompt, prompt);
            Assert.Equal(expectedStatusBox, statusBox);
            Assert.Contains("\"business\":\"" + business + "\"", service.Codes[0].Request);
        }

        [Fact]
        public void BuyerAndExpertCodesNameTheirAppAndAskForItsVersion()
        {
            FormScanQRCode buyer = new FormScanQRCode(url, new BuyerSignQRCodeDto { FileName = "bid.pdf", FileHash = "ab" });
            FormScanQRCode expert = new FormScanQRCode(url, new ExpertLoginQRCodeDto());
            string buyerPrompt = null, expertPrompt = null;

            // Prompts are read straight after loading, before any scan, and each dialog is ended
            // by a cancel. Both dialogs use one service, so Codes[0] is the buyer request and
            // Codes[1] the expert one.
            ShowDialog(buyer, () => Loaded(buyer) && (buyerPrompt = Prompt(buyer)) != null && Phone("cancel"));
            ShowDialog(expert, () => Loaded(expert) && (expertPrompt = Prompt(expert)) != null && Phone("cancel"));

            Assert.Equal("请使用互连招标APP扫描二维码", buyerPrompt);
            Assert.Contains("\"business\":\"sign\",\"appVersion\":1", service.Codes[0].Request);
            Assert.Equal("请使用互连专家APP扫描二维码", expertPrompt);
            Assert.Contains("\"business\":\"login\",\"appVersion\":2", service.Codes[1].Request);
        }

        [Fact]
        public void AnExpiredCodeIsReplacedByRefresh()
        {
            // Codes live one second here, so polling soon reads expired.
            StartService(1);
            FormScanQRCode form = new FormScanQRCode(url, new LoginQRCodeDto());
            string expiredPrompt = null, refreshedPrompt = null;
            bool statusBoxGone = false;

            ShowDialog(form,
                () => Loaded(form),
                () => Find<Label>(form, "labelStatus").Text == "二维码已失效" && (expiredPrompt = Prompt(form)) != null,
                () => (statusBoxGone = !form.formStatus.Visible),
                () =>
                {
                    // A click on the refresh label is expected to load a second code, which the
                    // prompt read next and the code count of 2 confirm.
                    Click(Find<Label>(form, "labelRefresh"));
                    refreshedPrompt = Prompt(form);
                    // No phone action ends this flow, so the step closes the dialog itself.
                    form.Close();
                    return true;
                });

            Assert.Equal("二维码已失效", expiredPrompt);
            Assert.True(statusBoxGone);
            Assert.Equal("请使用CA共享互认APP扫描二维码", refreshedPrompt);
            Assert.Equal(2, service.Codes.Count);
        }

        [Fact]
        public void AServiceThatCannotBeReachedAbortsWithTheReason()
        {
            // FreeUrl returns a port nothing listens on, so the first request fails. With no
            // steps, the dialog has to close on its own before the 20-second deadline.
            FormScanQRCode form = new FormScanQRCode(FreeUrl(), new SignQRCodeDto { FileName = "contract.pdf", FileHash = "9f86d081" });

            ShowDialog(form);

            Assert.Equal(DialogResult.Abort, form.scanQRCode.Result);
            Assert.False(string.IsNullOrEmpty(form.scanQRCode.ErrorDesc));
        }

        [Fact]
        public void TheAppLinkShowsTheDownloadBalloonAndAClickHidesIt()
        {
            FormScanQRCode form = new FormScanQRCode(url, new LoginQRCodeDto());
            Control balloon = null;
            bool shown = false;

            ShowDialog(form,
                () => Loaded(form),
                () =>
                {
                    Click(Find<LinkLabel>(form, "labelAppUrl"));
                    balloon = Find<TipBalloonDnLdApp>(form, "tipBalloonDnLdApp1");
                    shown = balloon.Visible;
                    Click(balloon);
                    form.Close();
                    return true;
                });

            Assert.True(shown);
            Assert.False(balloon.Visible);
        }

        [Fact]
        public void MovingTheDialogMovesTheStatusBoxWithIt()
        {
            FormScanQRCode form = new FormScanQRCode(url, new LoginQRCodeDto());
            Point statusBox = Point.Empty;

            ShowDialog(form,
                () => Loaded(form),
                () =>
                {
                    form.Location = new Point(100, 100);
                    statusBox = form.formStatus.Location;
                    form.Close();
                    return true;
                });

            // The status box is 200 by 80 and centred 60 pixels below the dialog's centre. For a
            // 400 by 300 dialog at (100,100), that puts it at (200,270).
            Assert.Equal(new Point(100 + form.Width / 2 - 100, 100 + form.Height / 2 - 40 + 60), statusBox);
        }
    }
}
