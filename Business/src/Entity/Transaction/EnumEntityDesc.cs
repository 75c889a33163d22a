/*
 * Display labels of the transaction kinds, as shown in the account log.
 */
using Business.Entity.Enum;

namespace Business.Entity.Transaction
{
    public static class EnumEntityDesc
    {
        public static string GetTransactionTypeString(EnumTransactionType type)
        {
            switch (type)
            {
                case EnumTransactionType.Recharge:
                    return "充值";
                case EnumTransactionType.Consume:
                    return "消费";
                default:
                    return type.ToString();
            }
        }
    }
}
