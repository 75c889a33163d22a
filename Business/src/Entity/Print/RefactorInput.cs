/*
 * Bundles a request for a print operation into one IInput: the pid and vid strings, the print
 * settings to apply, and a data string.
 */
namespace Business.Entity.Print
{
    public class RefactorInput : Business.Interface.IInput
    {
        private string pidField;

        private string vidField;

        /// <summary>
        /// Entity.print.Configure resolves to Business.Entity.print, which is a different namespace
        /// from this file's Business.Entity.Print because C# names are case-sensitive.
        /// </summary>
        private Entity.print.Configure settingField;

        private string dataField;

        public string pid {
            get {
                return this.pidField;
            }
            set {
                this.pidField = value;
            }
        }

        public string vid {
            get {
                return this.vidField;
            }
            set {
                this.vidField = value;
            }
        }

        public Entity.print.Configure setting {
            get {
                return this.settingField;
            }
            set {
                this.settingField = value;
            }
        }

        public string data {
            get {
                return this.dataField;
            }
            set {
                this.dataField = value;
            }
        }
    }
}
