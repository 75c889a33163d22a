/*
 * Describes a role as a name, sort order, remark and a set of yes-or-no permissions covering
 * photos, listings named EvveNor and comments. Each property reads and writes one private field with
 * no checks, and every flag is false until assigned, so a new Group grants nothing.
 */
using System;

namespace Business.Entity
{
    /// <summary>
    /// 角色.
    /// </summary>
    public class Group
    {
        #region Attribute
        private string name;
        private bool isphoto;
        private bool isphotoaudit;
        private bool isphotopublish;
        private bool isphotodelete;
        /// <summary>
        /// Backs IsEvveNorSubmit; the field name and the property name differ.
        /// </summary>
        private bool isarchive;
        private bool isucaraudit;
        private bool isucarpublish;
        private bool isucardelete;
        private bool isucarline;
        private bool iscommentsubmit;
        private bool iscommentaudit;
        private bool iscommentdelete;
        private int sort;
        private string remark;
        #endregion
        #region Property
        /// <summary>
        /// 名称.
        /// </summary>
        public string Name { get => name; set => name = value; }
        /// <summary>
        /// Each flag is independent; nothing here enforces that one implies another, so a role may
        /// publish without audit.
        /// </summary>
        public bool IsPhoto { get => isphoto; set => isphoto = value; }
        public bool IsPhotoAudit { get => isphotoaudit; set => isphotoaudit = value; }
        public bool IsPhotoPublish { get => isphotopublish; set => isphotopublish = value; }
        public bool IsPhotoDelete { get => isphotodelete; set => isphotodelete = value; }
        public bool IsEvveNorSubmit { get => isarchive; set => isarchive = value; }
        public bool IsEvveNorAudit { get => isucaraudit; set => isucaraudit = value; }
        public bool IsEvveNorPublish { get => isucarpublish; set => isucarpublish = value; }
        public bool IsEvveNorDelete { get => isucardelete; set => isucardelete = value; }
        public bool IsEvveNorLine { get => isucarline; set => isucarline = value; }
        /// <summary>
        /// These three names start in lower case, unlike the other flags, so by default
        /// Newtonsoft.Json writes them that way.
        /// </summary>
        public bool isCommentSubmit { get => iscommentsubmit; set => iscommentsubmit = value; }
        public bool isCommentAudit { get => iscommentaudit; set => iscommentaudit = value; }
        public bool isCommentDelete { get => iscommentdelete; set => iscommentdelete = value; }
        /// <summary>
        /// 排序.
        /// </summary>
        public int Sort { get => sort; set => sort = value; }
        /// <summary>
        /// 备注.
        /// </summary>
        public string Remark { get => remark; set => remark = value; }
        #endregion
    }
}
