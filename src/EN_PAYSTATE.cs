/// <summary>
/// Result of a purchase, sent with SDKPAYHANDLE.
/// </summary>
public enum EN_PAYSTATE
{
    e_success,
    e_failed,
}
