/*
 * How a balance is kept (BalanceEntity.BalanceType): Limit counts an amount down, UnLimit runs
 * until its expiry time.
 */
namespace Business.Entity
{
    public enum IntBalanceType
    {
        Limit = 0,
        UnLimit = 1
    }
}
