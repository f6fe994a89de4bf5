/*
 * Parses a service URL, a request name with an optional buyer or expert variant, a file name and a
 * hash or seal id, then builds the matching request object. It shows the scan dialog for that
 * request over a dim cover of the primary screen's working area, and afterwards prints the
 * helper's result, returned data and error text. The exit code is 2 for bad arguments and 0
 * otherwise, whatever the scan's outcome.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using App_SignUtility;
using zzhlapp_client.Business.Dto;

namespace ScanQRCodeExample
{
    /// <summary>
    /// Opens the scan dialog for one request over a dim overlay and prints how it ended.
    /// </summary>
    public static class Program
    {
        private const string Usage = "usage: ScanQRCodeExample.exe <serviceUrl> <sign|removeSign|login|encrypt> [buyer|expert] [FileName] [FileHash or SealId]";

        /// <summary>
        /// Windows Forms dialogs need a single-threaded apartment on the thread that shows them.
        /// </summary>
        [STAThread]
        public static int Main(string[] args)
        {
            // Arguments from index 2 on are optional and read in order. The variant is consumed
            // only when it is exactly buyer or expert: with "url sign buyer a.pdf ab" the request
            // becomes signbuyer, while "url sign a.pdf ab" leaves the variant empty and reads
            // a.pdf as the file name.
            int next = 2;
            string variant = args.Length > next && (args[next] == "buyer" || args[next] == "expert") ? args[next++] : "";
            string fileName = args.Length > next ? args[next++] : "";
            string key = args.Length > next ? args[next] : "";
            // Fewer than two arguments, or a combined name with no case in Create such as
            // encryptbuyer, yields null and the usage text.
            FormScanQRCode form = args.Length < 2 ? null : Create(args[0], args[1] + variant, fileName, key);
            if (form == null)
            {
                Console.Error.WriteLine(Usage);
                return 2;
            }

            Rectangle area = Screen.PrimaryScreen.WorkingArea;
            using (FormMantel mantel = new FormMantel(area.X, area.Y, area.Width, area.Height))
            {
                mantel.Show();
                // The cover is the dialog's owner, so the dialog opens above it; closing the cover
                // afterwards removes the dim background.
                DialogResult result = form.ShowDialog(mantel);
                mantel.Close();
                // A failed service closes the dialog, which then reads Cancel; the helper keeps Abort.
                Console.WriteLine("DialogResult: " + (form.scanQRCode.Result == DialogResult.Abort ? DialogResult.Abort : result));
                Console.WriteLine("ResultData: " + form.scanQRCode.ResultData);
                Console.WriteLine("ErrorDesc: " + form.scanQRCode.ErrorDesc);
            }
            return 0;
        }

        private static FormScanQRCode Create(string serviceUrl, string request, string fileName, string key)
        {
            switch (request)
            {
                case "sign": return new FormScanQRCode(serviceUrl, new SignQRCodeDto { FileName = fileName, FileHash = key });
                case "signbuyer": return new FormScanQRCode(serviceUrl, new BuyerSignQRCodeDto { FileName = fileName, FileHash = key });
                case "signexpert": return new FormScanQRCode(serviceUrl, new ExpertSignQRCodeDto { FileName = fileName, FileHash = key });
                case "removeSign": return new FormScanQRCode(serviceUrl, new RemoveSignQRCodeDto { FileName = fileName, SealId = key });
                case "removeSignbuyer": return new FormScanQRCode(serviceUrl, new BuyerRemoveSignQRCodeDto { FileName = fileName, SealId = key });
                case "removeSignexpert": return new FormScanQRCode(serviceUrl, new ExpertRemoveSignQRCodeDto { FileName = fileName, SealId = key });
                case "login": return new FormScanQRCode(serviceUrl, new LoginQRCodeDto());
                case "loginbuyer": return new FormScanQRCode(serviceUrl, new BuyerLoginQRCodeDto());
                case "loginexpert": return new FormScanQRCode(serviceUrl, new ExpertLoginQRCodeDto());
                case "encrypt": return new FormScanQRCode(serviceUrl, new EncryptQRCodeDto());
                default: return null;
            }
        }
    }
}
