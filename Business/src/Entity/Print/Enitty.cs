/*
 * Defines two plain value holders used by the print requests: Configure groups printer settings,
 * and Device names a device by its pid and vid strings. Neither validates anything; every property
 * passes straight through to a private field. Configure is used as RefactorInput.setting, and
 * Device is the element type of PrinterQueryInput.Devices.
 */
namespace Business.Entity.print
{
    public class Configure
    {
        private bool localField;

        /// <summary>
        /// dpix and dpiy are ints that start at 0 until set.
        /// </summary>
        private int dpixField;

        private int dpiyField;

        /// <summary>
        /// The seal and corner settings each pair an enable flag with a double value. The value is
        /// stored even when its flag is false, so callers decide whether to read it.
        /// </summary>
        private bool sealEnableField;

        private double sealSizeField;

        private bool cornerEnableField;

        private double cornerField;

        public bool local {
            get {
                return this.localField;
            }
            set {
                this.localField = value;
            }
        }

        public int dpix {
            get {
                return this.dpixField;
            }
            set {
                this.dpixField = value;
            }
        }

        public int dpiy {
            get {
                return this.dpiyField;
            }
            set {
                this.dpiyField = value;
            }
        }

        public bool sealEnable {
            get {
                return this.sealEnableField;
            }
            set {
                this.sealEnableField = value;
            }
        }

        public double SealSize {
            get {
                return this.sealSizeField;
            }
            set {
                this.sealSizeField = value;
            }
        }

        public bool cornerEnable {
            get {
                return this.cornerEnableField;
            }
            set {
                this.cornerEnableField = value;
            }
        }

        public double corner {
            get {
                return this.cornerField;
            }
            set {
                this.cornerField = value;
            }
        }
    }

    public class Device {
        private string pidField;

        private string vidField;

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
    }
}
