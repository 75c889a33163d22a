/*
 * Level of a balance package: new trial user, time package, expired time package, or VIP.
 */
namespace Business.Entity.User.Enum
{
    public enum EnumUserLevel
    {
        NewTime = 0,
        Time = 1,
        TimeOver = 2,
        VIP = 3
    }
}
