/*
 * Carries archive search filters as plain strings and implements IInput; start and end dates stay
 * unparsed, so nothing here checks their format.
 */
using Business.Interface;

namespace Business.Entity
{
    public class UserDataQueryInput: IInput
    {

        /// <summary>
        /// 关键字
        /// </summary>
        public string key { set; get; }


        /// <summary>
        /// 档案编号
        /// </summary>
        public string no { set; get; }


        /// <summary>
        /// 开始时间
        /// </summary>
        public string start { set; get; }


        /// <summary>
        /// 结束时间
        /// </summary>
        public string end { set; get; }

        /// <summary>
        /// Unset filters stay null.
        /// </summary>
        public string accountId { set; get; }

        public string customer { set; get; }


    }
}
