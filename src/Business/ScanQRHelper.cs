/*
 * Asks the service for a QR code, draws it in one picture box and polls the code's status on a UI
 * timer until the phone confirms, cancels or a call fails. QRCodeLoad must come first, since it
 * sets the poll interval and both callbacks before the first load. Each load posts the request,
 * keeps the returned id for polling and restarts the timer. Each end of the scan stops the timer,
 * sets Result and only then calls onScanOver, so that callback can read Result, ResultData and
 * ErrorDesc.
 */
using System;
using System.Net;
using System.Text;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using QRCoder;
using zzhlapp_client.Business.Dto;

namespace zzhlapp_client.Business
{
    /// <summary>
    /// 扫码：向服务申请二维码并显示，轮询扫码状态直至确认、取消、失效或出错
    /// </summary>
    public class ScanQRHelper
    {
        /// <summary>正在加载二维码</summary>
        public event EventHandler OnQRLoading;

        /// <summary>二维码已加载</summary>
        public event EventHandler OnQRLoaded;

        /// <summary>二维码已扫描</summary>
        public event EventHandler OnQRScanned;

        /// <summary>二维码已失效</summary>
        public event EventHandler OnQRTimeout;

        /// <summary>APP版本：0 默认，1 招标APP，2 专家APP</summary>
        public int appVersion;

        /// <summary>OK 已确认，Cancel 已取消，Abort 出错（见 ErrorDesc）</summary>
        public DialogResult Result { get; private set; }

        public string ErrorDesc { get; set; }

        /// <summary>APP确认后返回的数据</summary>
        public string ResultData { get; private set; }

        private readonly string serviceUrl;

        private readonly QRCodeDto qRCodeDto;

        private readonly PictureBox pbxQRCode;

        private readonly PictureBox pbxQRCodeStatus;

        // A Forms timer ticks on the UI thread, so the events can touch the form's controls.
        private readonly Timer pollTimer = new Timer();

        private EventHandler onPolled;

        private EventHandler onScanOver;

        private string qRCodeId;

        public ScanQRHelper(string serviceUrl, QRCodeDto qRCodeDto, PictureBox pbxQRCode, PictureBox pbxQRCodeStatus)
        {
            this.serviceUrl = serviceUrl.TrimEnd('/');
            this.qRCodeDto = qRCodeDto;
            this.pbxQRCode = pbxQRCode;
            this.pbxQRCodeStatus = pbxQRCodeStatus;
            // The request sends this field, not the object's AppVersion, so changing it before a
            // load changes what the service is asked for.
            appVersion = qRCodeDto.AppVersion;
            // A click on the code picture reloads it, which is how an expired code is replaced.
            pbxQRCode.Click += new EventHandler(PbxQRCode_Click);
            pollTimer.Tick += new EventHandler(PollTimer_Tick);
        }

        /// <summary>
        /// 加载二维码并每 interval 毫秒轮询一次；onPolled 在每次轮询后调用，onScanOver 在扫码结束时调用
        /// </summary>
        public void QRCodeLoad(int interval, EventHandler onPolled, EventHandler onScanOver)
        {
            pollTimer.Interval = interval;
            this.onPolled = onPolled;
            this.onScanOver = onScanOver;
            LoadQRCode();
        }

        /// <summary>
        /// 刷新二维码
        /// </summary>
        public void PbxQRCode_Click(object sender, EventArgs e)
        {
            LoadQRCode();
        }

        public void StopScanning()
        {
            pollTimer.Stop();
        }

        private void LoadQRCode()
        {
            // Polling stays off while the new code loads, and it stays off if the load fails.
            pollTimer.Stop();
            OnQRLoading?.Invoke(this, EventArgs.Empty);
            try
            {
                pbxQRCodeStatus.Visible = false;
                // The payload is {business, appVersion, data}, where data carries only the request
                // object's own properties.
                string request = JsonConvert.SerializeObject(new { business = qRCodeDto.Business, appVersion, data = qRCodeDto });
                JObject answer;
                using (WebClient client = NewClient())
                {
                    answer = JObject.Parse(client.UploadString(serviceUrl + "/qrcode", request));
                }
                qRCodeId = (string)answer["id"];
                // Error correction level M, drawn at 10 pixels per module; the code data is
                // disposed once the bitmap exists.
                using (QRCodeData data = new QRCodeGenerator().CreateQrCode((string)answer["content"], QRCodeGenerator.ECCLevel.M))
                {
                    pbxQRCode.Image = new QRCode(data).GetGraphic(10);
                }
                OnQRLoaded?.Invoke(this, EventArgs.Empty);
                pollTimer.Start();
            }
            catch (Exception ex)
            {
                Fail(ex);
            }
        }

        private void PollTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                JObject answer;
                using (WebClient client = NewClient())
                {
                    answer = JObject.Parse(client.DownloadString(serviceUrl + "/qrcode/" + qRCodeId));
                }
                string status = (string)answer["status"];
                // The Visible check raises OnQRScanned only on the first scanned answer; later
                // polls that still read scanned do nothing more.
                if (status == "scanned" && !pbxQRCodeStatus.Visible)
                {
                    pbxQRCodeStatus.Visible = true;
                    OnQRScanned?.Invoke(this, EventArgs.Empty);
                }
                else if (status == "confirmed")
                {
                    ResultData = (string)answer["result"];
                    ScanOver(DialogResult.OK);
                }
                else if (status == "cancelled")
                {
                    ScanOver(DialogResult.Cancel);
                }
                else if (status == "expired")
                {
                    // Uncovers the expired code, so that a click on it loads a fresh one.
                    pollTimer.Stop();
                    pbxQRCodeStatus.Visible = false;
                    OnQRTimeout?.Invoke(this, EventArgs.Empty);
                }
                // Runs after every poll that got an answer, including the one that ended the scan.
                // Statuses not matched above, such as waiting, reach only this.
                onPolled?.Invoke(this, EventArgs.Empty);
            }
            catch (Exception ex)
            {
                Fail(ex);
            }
        }

        private static WebClient NewClient()
        {
            WebClient client = new WebClient { Encoding = Encoding.UTF8 };
            client.Headers[HttpRequestHeader.ContentType] = "application/json";
            return client;
        }

        /// <summary>
        /// Any load or poll exception ends the scan with Abort, keeping the exception message as
        /// ErrorDesc and writing it to the log file.
        /// </summary>
        private void Fail(Exception ex)
        {
            ErrorDesc = ex.Message;
            LogHelper.LogException(ex);
            ScanOver(DialogResult.Abort);
        }

        private void ScanOver(DialogResult result)
        {
            pollTimer.Stop();
            Result = result;
            onScanOver?.Invoke(this, EventArgs.Empty);
        }
    }
}
