/*
 * Carries the filter values a client sends to search vehicle versions, one field per level:
 * category, brand, serie, year type and mode. It holds no logic; each property only reads and
 * writes its private backing field, and IInput marks the class as an input.
 */
namespace Business.Entity.UserVersionData
{
    public class UserVersionSearchInput : Interface.IInput
    {
        private string categoryIdField;

        private string brandIdField;

        private string serieIdField;

        /// <summary>
        /// An int, so an unset yearType reads as 0, while the string filters start as null when
        /// they are not set.
        /// </summary>
        private int yearTypeField;

        private string modeIdField;

        public string categoryId {
            get {
                return this.categoryIdField;
            }
            set {
                this.categoryIdField = value;
            }
        }

        public string brandId {
            get {
                return this.brandIdField;
            }
            set {
                this.brandIdField = value;
            }
        }

        public string serieId {
            get {
                return this.serieIdField;
            }
            set {
                this.serieIdField = value;
            }
        }

        public int yearType {
            get {
                return this.yearTypeField;
            }
            set {
                this.yearTypeField = value;
            }
        }

        public string modeId {
            get {
                return this.modeIdField;
            }
            set {
                this.modeIdField = value;
            }
        }
    }
}
