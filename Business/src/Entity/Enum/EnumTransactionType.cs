/*
 * Kind of a balance transaction: a recharge adds to the balance, a consume (a print) takes from it.
 */
namespace Business.Entity.Enum
{
    public enum EnumTransactionType
    {
        Recharge = 1,
        Consume = 2
    }
}
