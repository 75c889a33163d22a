/*
 * Kind of account a UserSaveInput saves: one signed up by mobile number or by e-mail.
 */
namespace Business.Entity
{
    public enum EnumUserType
    {
        Mobile = 0,
        Email = 1
    }
}
