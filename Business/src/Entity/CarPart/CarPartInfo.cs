/*
 * Holds one car part record as a plain property bag: each public property reads and writes its own
 * private field with no checks, conversion or change notification, so values a caller or
 * deserializer sets come back unchanged.
 */
using Business.Entity.BaseEntity;
using System;

namespace Business.Entity.CarPart
{
    //配件清单
    public class CarPartInfo
    {
        private string _Id;
        private string _Name;
        private string _Code;
        /// <summary>
        /// Stored as a double, so a sum of prices such as 0.1 plus 0.2 may not come out at exactly
        /// 0.3.
        /// </summary>
        private double _Price;
        private string _Introduction;
        /// <summary>
        /// No range is enforced on sort, so any int is kept, including negatives and duplicates.
        /// </summary>
        private int _Sort;
        private bool _Enable;
        /// <summary>
        /// Kept apart from _Enable: setting enable never updates this text, so the two can disagree
        /// unless the caller sets both.
        /// </summary>
        private string _EnableText;
        /// <summary>
        /// Unset DateTime fields hold DateTime.MinValue rather than null, so a missing creation or
        /// last time shows up as that value.
        /// </summary>
        private DateTime _CreationTime;
        private string _LastId;
        private DateTime _LastTime;
        private string _Category;
        private string _Culture;

        public string enableText
        {
            get { return _EnableText; }
            set { _EnableText = value; }
        }

        public string name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        public string code
        {
            get { return _Code; }
            set { _Code = value; }
        }

        public double price
        {
            get { return _Price; }
            set { _Price = value; }
        }

        public string introduction
        {
            get { return _Introduction; }
            set { _Introduction = value; }
        }

        public int sort
        {
            get { return _Sort; }
            set { _Sort = value; }
        }

        public bool enable
        {
            get { return _Enable; }
            set { _Enable = value; }
        }

        public string id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        public DateTime creationTime
        {
            get { return _CreationTime; }
            set { _CreationTime = value; }
        }

        public string lastId
        {
            get { return _LastId; }
            set { _LastId = value; }
        }
        public DateTime lastTime
        {
            get { return _LastTime; }
            set { _LastTime = value; }
        }

        public string Category
        {
            get { return _Category; }
            set { _Category = value; }
        }

        public string Culture
        {
            get { return _Culture; }
            set { _Culture = value; }
        }

        /// <summary>
        /// Id of the part in the part library and of its parent entry there.
        /// </summary>
        public int LibId { get; set; }

        public int ParentLibId { get; set; }
    }
}
