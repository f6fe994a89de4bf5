/*
 * Four QR-code business kinds, numbered zero to three in order.
 */
namespace zzhlapp_client.Business
{
    /// <summary>
    /// 二维码业务类型
    /// </summary>
    public enum QRCodeType
    {
        NoIdentitySign,
        WithdrawSign,
        Login,
        AsymmetricEncrypt
    }
}
