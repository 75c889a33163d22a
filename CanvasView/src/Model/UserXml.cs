/*
 * The records the save dialog (SaveUserDataViewModel) builds from its fields: a saved design as
 * UserDataBll takes it (UserDataAdd, UserDataModify). A sketch record given the tab's module item
 * also carries the car of its pattern (the tab's Brands). The quantity, share flag and number the
 * constructors take have no field on the server.
 */
using Business.Entity;
using Common.UIFrame.Flow;

namespace DataProcess.Model.Json
{
    /// <summary>
    /// Base record for a saved design; its constructor is protected, so a record is made through
    /// UserSketchXml or UserCharactorLineXml, which pass their values down to it.
    /// </summary>
    public class UserXml : UserDataInput
    {
        /// <summary>
        /// 无来源编号
        /// </summary>
        public const string unknown = "unknown";

        /// <summary>
        /// Sets the fields every record shares; a subclass that has no title or remark passes null
        /// for it.
        /// </summary>
        protected UserXml(string sourceNo, string sourceId, string id, string title, int sourceType, string remark)
        {
            SourceNo = sourceNo;
            SourceId = sourceId;
            this.id = id;
            this.title = title;
            SourceType = sourceType;
            this.remark = remark;
        }

        /// <summary>
        /// The car of the tab (its Brands).
        /// </summary>
        protected void SetCar(ModuleItemCarInfoEx module)
        {
            // With no module the car fields keep their defaults, so a record built without a tab's
            // item carries no car.
            if (module == null)
                return;
            int year;
            serieId = module.Brands.SerieId;
            serieName = module.Brands.SerieName;
            // YearBegin must be a whole number: "2015" gives 2015, while an empty or non-numeric
            // value gives 0.
            yearType = int.TryParse(module.Brands.YearBegin, out year) ? year : 0;
            modeName = module.Brands.ModelName;
        }
    }
}

namespace DataProcess.Model.Json.User
{
    /// <summary>
    /// Constructors chain inward: the module overload calls the full one, which calls the base; the
    /// cushion overloads feed the module overload.
    /// </summary>
    public class UserSketchXml : UserXml
    {
        /// <summary>
        /// Short form with only an id: title, remark, setting, area and data stay unset.
        /// </summary>
        public UserSketchXml(string sourceNo, string sourceId, string no, string id, int sourceType)
            : base(sourceNo, sourceId, id, null, sourceType, null) { }

        public UserSketchXml(string sourceNo, string sourceId, string id, string title, string setting, int sourceType, double area, string remark, string quantity, bool share)
            : base(sourceNo, sourceId, id, title, sourceType, remark)
        {
            this.setting = setting;
            this.area = area;
        }

        /// <summary>
        /// Passes null as id, so a record made here carries no id; data and the car are added after
        /// the base fields are set.
        /// </summary>
        public UserSketchXml(string sourceNo, string sourceId, string data, ModuleItemCarInfoEx module, string title, int sourceType, string setting, double area, string remark, string quantity, bool share = false)
            : this(sourceNo, sourceId, null, title, setting, sourceType, area, remark, quantity, share)
        {
            this.data = data;
            SetCar(module);
        }

        /// <summary>
        /// Passes a null module, so SetCar returns at once and the record carries data but no car.
        /// </summary>
        public UserSketchXml(string cushion, string sourceNo, string sourceId, string data, string title, string setting, int sourceType, double area, string remark, string quantity, bool share)
            : this(sourceNo, sourceId, data, null, title, sourceType, setting, area, remark, quantity, share) { }

        /// <summary>
        /// Passes null data, so this record carries the car but no data.
        /// </summary>
        public UserSketchXml(string sourceNo, string sourceId, ModuleItemCarInfoEx module, string cushion, string title, string setting, int sourceType, double area, string remark, string quantity, bool share)
            : this(sourceNo, sourceId, null, module, title, sourceType, setting, area, remark, quantity, share) { }
    }

    public class UserCharactorLineXml : UserXml
    {
        /// <summary>
        /// Chains with a null id.
        /// </summary>
        public UserCharactorLineXml(string sourceNo, string sourceId, string no, string data, string title, int sourceType, string remark, string quantity, bool share)
            : this(sourceNo, sourceId, no, data, title, null, sourceType, remark, quantity, share) { }

        public UserCharactorLineXml(string sourceNo, string sourceId, string no, string data, string title, string id, int sourceType, string remark, string quantity, bool share)
            : base(sourceNo, sourceId, id, title, sourceType, remark)
        {
            this.data = data;
        }
    }
}
