/*
 * State of the account a token was issued for.
 */
namespace Business.Token
{
    public enum EnumUserStatus
    {
        Normal = 0,
        Disabled = 1
    }
}
