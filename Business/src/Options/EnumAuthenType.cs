/*
 * How the identity section's tokens are issued: as JSON web tokens or as cookies.
 */
namespace Business.Options
{
    public enum EnumAuthenType
    {
        Jwt = 0,
        Cookie = 1
    }
}
