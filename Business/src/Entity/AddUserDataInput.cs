/*
 * Adds no members: it is UserDataInput under its own type name.
 */
namespace Business.Entity
{
    public class AddUserDataInput:UserDataInput
    {


        public AddUserDataInput()
        {

        }
    }
}
