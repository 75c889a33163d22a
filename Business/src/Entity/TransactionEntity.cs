/*
 * Holds one purchase transaction: the resource, traffic and product changes, the balances after
 * the change, and the cost. Read-only properties format these values as display text. PayTypeDesc
 * gets its label from EnumEntityDesc based on Type.
 */
namespace Business.Entity
{
    public class TransactionEntity
    {
        /// <summary>
        /// 客户账户ID
        /// </summary>
        public string AccountId { get; set; }

        /// <summary>
        /// 易云通账户
        /// </summary>
        public string Exchange { get; set; }

        /// <summary>
        /// 事务类型
        /// </summary>
        public Enum.EnumTransactionType Type { get; set; }

        /// <summary>
        /// 支付类型说明
        /// </summary>
        public string PayTypeDesc
        {
            get
            {
                return Entity.Transaction.EnumEntityDesc.GetTransactionTypeString(this.Type);
            }
        }

        /// <summary>
        /// 空间改变量
        /// </summary>
        public decimal AreaChange { get; set; }
        /// <summary>
        /// 空间改变量说明
        /// </summary>
        public string AreaChangeDesc
        {
            get
            {
                // Positive values get a "+": 5 gives "+5", while -3 and 0 print as they are.
                return this.AreaChange > 0 ? "+" + this.AreaChange : this.AreaChange.ToString();
            }
        }

        /// <summary>
        /// 空间改变量说明
        /// </summary>
        public string ChangeDesc
        {
            get
            {
                decimal a;
                int b;
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                // Area is divided by 10 as a decimal, and times by 1000 with integer division,
                // truncating toward zero. For example, AreaChange 250, TimesChange 3000 and
                // AmountChange 2 give "+25MB +3次 2". TimesChange 500 gives " +0次", and all zeros
                // give an empty string.
                if (this.AreaChange != 0)
                {
                    a = this.AreaChange / 10;
                    sb.Append(a.ToString().Contains("-") ? a.ToString() : ("+" + a));
                    sb.Append("MB");
                }

                if (this.TimesChange != 0)
                {
                    b = this.TimesChange / 1000;
                    sb.Append(" " + (b.ToString().Contains("-") ? b.ToString() : ("+" + b)) + "次");
                }

                if (this.AmountChange != 0)
                {
                    // Both branches print the same text, so negative amounts keep their "-" and
                    // positive ones get no "+".
                    sb.Append(" " + (this.AmountChange > 0 ? this.AmountChange.ToString() : this.AmountChange.ToString()));
                }
                return sb.ToString();
            }
        }

        /// <summary>
        /// 次数改变量
        /// </summary>
        public int TimesChange { get; set; }

        /// <summary>
        /// 产品数量改变量
        /// </summary>
        public int AmountChange { get; set; }

        #region app 属性

        public decimal AlyArea { get; set; }
        public int AlyTimes { get; set; }

        public decimal AlyAreaChange { get; set; }
        public int AlyTimesChange { get; set; }
        #endregion

        /// <summary>
        /// 剩余资源
        /// </summary>
        public string Surplus
        {
            get
            {
                // Shows raw Area, not divided by 10 as AreaDesc does, e.g. "1234MB / 5次".
                return string.Concat(this.Area, "MB / ", this.Times, "次");
            }
        }

        /// <summary>
        /// 资源额度 单位（MB/次）
        /// </summary>
        public decimal Area { get; set; }

        /// <summary>
        /// 资源额度说明
        /// </summary>
        public string AreaDesc
        {
            get
            {
                // Divides by 10 and rounds to 2 places: 1234.567 gives 123.46.
                decimal area = System.Decimal.Round(System.Convert.ToDecimal(this.Area / 10), 2);
                return area.ToString();
            }
        }

        /// <summary>
        /// 基础流量值
        /// </summary>
        public int Times { get; set; }

        /// <summary>
        /// 赠送产品数量
        /// </summary>
        public int Amount { get; set; }

        /// <summary>
        /// AmountDesc
        /// </summary>
        public string AmountDesc
        {
            get
            {
                if (this.Cost > 0)
                {
                    // Cost is in fen, shown in yuan: Cost 1999 shows as "3件 / 19.99元" when Amount
                    // is 3; a free item shows only the count.
                    return this.Amount.ToString() +
                        "件" + " / " + (this.Cost / 100m).ToString() + "元";
                }
                return this.Amount.ToString() +
                    "件";
            }
        }

        /// <summary>
        /// 套餐费用，单位：分
        /// </summary>
        public int Cost { get; set; }

        /// <summary>
        /// 套餐费用,单位：元
        /// </summary>
        public double CostDesc
        {
            get
            {
                // Zero or negative cost gives 0. Otherwise fen become yuan: 1999 gives 19.99.
                if (this.Cost <= 0)
                {
                    return 0;
                }
                decimal cost = System.Decimal.Round(new decimal(this.Cost) / 100, 2);
                return double.Parse(cost.ToString());
            }
        }

        /// <summary>
        /// 备注
        /// </summary>
        public string descript { get; set; }

        /// <summary>
        /// 服务用户账户客户ID
        /// </summary>
        public string CustomerId { get; set; }

        /// <summary>
        /// Style code of the change as the server sends it (1 for an addition, -1 for a deduction).
        /// </summary>
        public int Style { get; set; }

        /// <summary>
        /// "A" when Style is 1 or -1, otherwise "M"; set by AccountBll.
        /// </summary>
        public string StyleTag { get; set; }
    }
}
