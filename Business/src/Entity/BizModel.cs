/*
 * Plain data holders for product brands and categories, each with a sort order and an enabled
 * flag; categories nest by pointing at a parent.
 */
namespace Business.Entity
{
    public class BizBrandModel
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Introduction { get; set; }
        public int Sort { get; set; }
        public bool IsEnable { get; set; }
    }
    public class BizCategoryModel
    {
        public string Id { get; set; }
        /// <summary>
        /// Refers to another category's Id, forming the category tree.
        /// </summary>
        public string ParentId { get; set; }
        public string Name { get; set; }
        public string Introduction { get; set; }
        public int Sort { get; set; }
        public bool IsEnable { get; set; }
    }
}
