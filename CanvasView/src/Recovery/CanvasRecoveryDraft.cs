/*
 * Holds one unsaved drawing as a record of public read/write properties; IsValid and ToBase64Xml
 * are its only logic. The fields fall into groups: identity and ownership (DraftId, UserId,
 * AppName, FileId), freshness and integrity (Status, Revision, UpdatedAtUtc, ContentHash,
 * Checksum), the drawing itself (State, CanvasData, PanelSetting, Images), the viewport, and the
 * source, vehicle and part details. Nothing is initialized, so every string and the Images, CarFileIds and CarModeIds lists
 * start null, numbers start at zero, HasViewportState starts false and UpdatedAtUtc starts at
 * DateTime.MinValue. The auto-property does not enforce UTC, so the value assigned must already be
 * UTC.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace CanvasView.Recovery
{
    /// <summary>
    /// [Serializable] covers runtime serialization, while the XmlIgnore on StorageFile shows the
    /// draft is also written with XmlSerializer. XmlSerializer ignores [Serializable] and instead
    /// needs the implicit public parameterless constructor and public read/write properties. Adding
    /// only a constructor with parameters, or making a property read-only, would stop that property
    /// or the whole type from round-tripping. Because StorageFile is excluded, a draft read back
    /// from XML carries no path until one is assigned. ViewType and SourceType are plain ints, so
    /// an unexpected value is not rejected at this level.
    /// </summary>
    [Serializable]
    public sealed class CanvasRecoveryDraft
    {
        /// <summary>
        /// 原图恢复草稿结构版本号。
        /// 用于后续升级草稿文件格式时识别旧版数据。
        /// </summary>
        public int SchemaVersion { get; set; }

        /// <summary>
        /// 当前草稿的唯一标识。
        /// 建议使用稳定 GUID 字符串，不要依赖序列化顺序。
        /// </summary>
        public string DraftId { get; set; }

        /// <summary>
        /// 当前草稿所属用户标识。
        /// 用于防止不同账号之间的草稿互相覆盖。
        /// </summary>
        public string UserId { get; set; }

        /// <summary>
        /// 当前草稿所属应用名称。
        /// 用于扫描阶段区分不同业务应用的草稿数据。
        /// </summary>
        public string AppName { get; set; }

        /// <summary>
        /// 草稿状态：Pending、Committed、Discarded（CanvasRecoveryRepository）。
        /// </summary>
        public string Status { get; set; }

        /// <summary>
        /// 原图恢复状态。
        /// 例如：EditPickPolygon、ShowResult、EditResult 等。
        /// </summary>
        public string State { get; set; }

        /// <summary>
        /// 草稿版本号。
        /// 用于判断本地草稿是否比当前内存图纸更新。
        /// </summary>
        public long Revision { get; set; }

        /// <summary>
        /// 草稿最近一次更新时间。
        /// 保存和读取均使用 UTC 时间，避免时区造成误判。
        /// </summary>
        public DateTime UpdatedAtUtc { get; set; }

        /// <summary>
        /// 当前图纸内容哈希。
        /// 本地清理和恢复时会用来校验草稿内容是否匹配。
        /// </summary>
        public string ContentHash { get; set; }

        /// <summary>
        /// 当前草稿文件自身的校验值。
        /// 可用于检测本地 XML 是否在写入过程中损坏。
        /// </summary>
        public string Checksum { get; set; }

        /// <summary>
        /// 原图恢复当前图纸标题。
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// 画布数据。
        /// </summary>
        public string CanvasData { get; set; }

        /// <summary>
        /// 主画布区域配置。
        /// </summary>
        public string PanelSetting { get; set; }

        /// <summary>
        /// 是否保存了显示缩放及偏移状态。
        /// </summary>
        public bool HasViewportState { get; set; }

        /// <summary>
        /// 主画布显示缩放比例。
        /// </summary>
        public double ShowPercentage { get; set; }

        /// <summary>
        /// 横向滚动偏移量。
        /// </summary>
        public double OffsetX { get; set; }

        /// <summary>
        /// 纵向滚动偏移量。
        /// </summary>
        public double OffsetY { get; set; }

        /// <summary>
        /// 图片区域集合。
        /// </summary>
        public List<CanvasRecoveryImage> Images { get; set; }

        /// <summary>
        /// 视图类型。
        /// 用来区分图纸视图和原图视图，避免恢复时误把原图覆盖到普通画布。
        /// </summary>
        public int ViewType { get; set; }

        /// <summary>
        /// 文件业务标识。
        /// 用于将本地草稿和当前文件身份绑定。
        /// </summary>
        public string FileId { get; set; }

        /// <summary>
        /// 原始来源业务标识。
        /// </summary>
        public string SourceId { get; set; }

        /// <summary>
        /// 原始来源类型。
        /// </summary>
        public int SourceType { get; set; }

        /// <summary>
        /// 原始来源编号。
        /// </summary>
        public string SourceNo { get; set; }

        /// <summary>
        /// 当前图纸编号。
        /// </summary>
        public string No { get; set; }

        /// <summary>
        /// 当前图纸备注。
        /// </summary>
        public string Remark { get; set; }

        /// <summary>
        /// 车档案标识集合。
        /// </summary>
        public List<string> CarFileIds { get; set; }

        /// <summary>
        /// 车型标识集合。
        /// </summary>
        public List<string> CarModeIds { get; set; }

        /// <summary>
        /// 模块标识。
        /// </summary>
        public string ModuleId { get; set; }

        /// <summary>
        /// 模块名称。
        /// </summary>
        public string ModuleName { get; set; }

        /// <summary>
        /// 图纸描述。
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// 品牌标识。
        /// </summary>
        public string BrandId { get; set; }

        /// <summary>
        /// 品牌名称。
        /// </summary>
        public string BrandName { get; set; }

        /// <summary>
        /// 车系标识。
        /// </summary>
        public string SerieId { get; set; }

        /// <summary>
        /// 车系名称。
        /// </summary>
        public string SerieName { get; set; }

        /// <summary>
        /// 年款类型。
        /// </summary>
        public int YearType { get; set; }

        /// <summary>
        /// 车型标识。
        /// </summary>
        public string ModeId { get; set; }

        /// <summary>
        /// 车型名称。
        /// </summary>
        public string ModeName { get; set; }

        /// <summary>
        /// 车型分类标识。
        /// </summary>
        public string CategoryId { get; set; }

        /// <summary>
        /// 车型分类名称。
        /// </summary>
        public string CategoryName { get; set; }

        /// <summary>
        /// 原始零件名称。
        /// </summary>
        public string PartName { get; set; }

        /// <summary>
        /// 原始零件编码。
        /// </summary>
        public string PartCode { get; set; }

        /// <summary>
        /// 本地草稿 XML 文件路径。
        /// 这是本地存储标识，不写入 XML。
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public string StorageFile { get; set; }

        /// <summary>
        /// A draft is stored and found again by its id, application and user, so it needs all three.
        /// </summary>
        public bool IsValid()
        {
            return !string.IsNullOrWhiteSpace(DraftId) && !string.IsNullOrWhiteSpace(AppName) && !string.IsNullOrWhiteSpace(UserId);
        }

        /// <summary>
        /// The draft as XmlSerializer writes it, in Base64; the repository's checksum hashes it.
        /// XmlSerializer reads a list it did not write as an empty one, so a missing list is set
        /// empty first: the text is then the same for the draft and the draft read back.
        /// </summary>
        public string ToBase64Xml()
        {
            Images = Images ?? new List<CanvasRecoveryImage>();
            CarFileIds = CarFileIds ?? new List<string>();
            CarModeIds = CarModeIds ?? new List<string>();
            using (var writer = new MemoryStream())
            {
                new XmlSerializer(typeof(CanvasRecoveryDraft)).Serialize(writer, this);
                return Convert.ToBase64String(writer.ToArray());
            }
        }
    }
}
