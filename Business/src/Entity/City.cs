/*
 * Holds one city record as plain data; cities form a tree through Parent and Level, and each
 * property passes straight through to one private field with no checks.
 */
using System;

namespace Business.Entity
{
    /// <summary>
    /// 城市.
    /// </summary>
    public class City
    {
        #region Attribute
        /// <summary>
        /// Backs Code; it is separate from identifier, which backs the id property, so the two can
        /// hold different values.
        /// </summary>
        private string recordid;
        private string name;
        private string parent;
        private int level;
        private int sort;
        /// <summary>
        /// False until assigned, so a new City counts as not deleted.
        /// </summary>
        private bool isdelete;
        private string identifier;
        /// <summary>
        /// A DateTime struct, so it holds DateTime.MinValue until assigned rather than null.
        /// </summary>
        private DateTime lasttime;
        #endregion
        #region Property
        /// <summary>
        /// 记录标识.
        /// </summary>
        public string Code { get => recordid; set => recordid = value; }
        /// <summary>
        /// 名称.
        /// </summary>
        public string Name { get => name; set => name = value; }
        /// <summary>
        /// 父记录标识.
        /// </summary>
        public string Parent { get => parent; set => parent = value; }
        /// <summary>
        /// 层级.
        /// </summary>
        public int Level { get => level; set => level = value; }
        /// <summary>
        /// 排序.
        /// </summary>
        public int Sort { get => sort; set => sort = value; }
        /// <summary>
        /// 是否删除.
        /// </summary>
        public bool IsDelete { get => isdelete; set => isdelete = value; }
        public string id { get => identifier; set => identifier = value; }
        /// <summary>
        /// 最后修改的时间.
        /// </summary>
        public DateTime LastTime { get => lasttime; set => lasttime = value; }
        #endregion
    }
}
