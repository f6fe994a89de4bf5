/*
 * Describes each QR-code request as one class per business, with buyer and expert subclasses that
 * change only the app version. Business and AppVersion are kept out of JSON, so serialising an
 * instance yields just its own fields, such as FileName and FileHash, which ScanQRHelper sends as
 * data beside separate business and appVersion fields.
 */
using Newtonsoft.Json;

namespace zzhlapp_client.Business.Dto
{
    /// <summary>
    /// 二维码请求参数：业务与APP版本（0 默认，1 招标APP，2 专家APP）不随 data 发送
    /// </summary>
    public abstract class QRCodeDto
    {
        [JsonIgnore]
        public abstract string Business { get; }

        [JsonIgnore]
        public virtual int AppVersion => 0;
    }

    public class SignQRCodeDto : QRCodeDto
    {
        public override string Business => "sign";

        public string FileName { get; set; }

        public string FileHash { get; set; }
    }

    /// <summary>
    /// Inherits Business "sign" and both fields, so a request reads as
    /// {"business":"sign","appVersion":1,...}.
    /// </summary>
    public class BuyerSignQRCodeDto : SignQRCodeDto
    {
        public override int AppVersion => 1;
    }

    public class ExpertSignQRCodeDto : SignQRCodeDto
    {
        public override int AppVersion => 2;
    }

    public class RemoveSignQRCodeDto : QRCodeDto
    {
        public override string Business => "removeSign";

        public string FileName { get; set; }

        public string SealId { get; set; }
    }

    public class BuyerRemoveSignQRCodeDto : RemoveSignQRCodeDto
    {
        public override int AppVersion => 1;
    }

    public class ExpertRemoveSignQRCodeDto : RemoveSignQRCodeDto
    {
        public override int AppVersion => 2;
    }

    public class LoginQRCodeDto : QRCodeDto
    {
        public override string Business => "login";
    }

    public class BuyerLoginQRCodeDto : LoginQRCodeDto
    {
        public override int AppVersion => 1;
    }

    public class ExpertLoginQRCodeDto : LoginQRCodeDto
    {
        public override int AppVersion => 2;
    }

    public class EncryptQRCodeDto : QRCodeDto
    {
        public override string Business => "encrypt";
    }
}
