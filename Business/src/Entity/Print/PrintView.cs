/*
 * Describes one cutting machine for WPF binding through MVVM Light's ObservableObject. The display
 * strings TitleEx, IsEnableDesc and IsSupportDesc are rebuilt on every read from the fields and
 * from localized texts that Lang.Get fetches by key. Only the compensate, Enable and issupport
 * setters raise change notifications, each for the display string that depends on it.
 */
using SKIN;
using System.Diagnostics.Eventing.Reader;

namespace Business.Entity.print
{
    public class PrintView: GalaSoft.MvvmLight.ObservableObject
    {
        public string _title;
        public string _brand;
        private bool _compensate;
        private string _configure;
        private Configure configureinfo;
        public string _mode;
        private string _pid;
        private string _vid;
        private int _sort;
        private bool _Enable;
        private bool _issupport;
        private string _UsbPath;
        private string _id;
        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }
        public string brand
        {
            get { return _brand; }
            set { _brand = value; }
        }
        public bool compensate
        {
            get { return _compensate; }
            set { _compensate = value; RaisePropertyChanged(() => TitleEx); }
        }
        public string configure
        {
            get
            {
                return _configure;
            }
            set
            {
                // The raw string is stored first, so configure returns it even when parsing is
                // skipped; for null, empty or whitespace input, ConfigureInfo keeps whatever it
                // held before.
                _configure = value;
                if (string.IsNullOrWhiteSpace(_configure))
                    return;
                // ConfigureInfo has no setter, so this deserialization is the only way it changes.
                configureinfo = Utility.CommonLib.DeserializeObject<Configure>(_configure);
            }
        }
        public Configure ConfigureInfo
        {
            get { return configureinfo; }
        }
        public string mode { get { return _mode; } set { _mode = value; } }
        public string pid { get { return _pid; } set { _pid = value; } }
        public string vid { get { return _vid; } set { _vid = value; } }
        public int sort { get { return _sort; } set { _sort = value; } }
        public bool Enable { get { return _Enable; }
            set { _Enable = value; RaisePropertyChanged(() => IsEnableDesc); } }

        public bool issupport { get { return _issupport; }
            set {
                _issupport = value; RaisePropertyChanged(() => IsSupportDesc); } }
        public string IsEnableDesc { get { return Enable ? Lang.Get("UC_prints_1130") : Lang.Get("UC_prints_1131"); } }
        public string IsSupportDesc { get { return _issupport ? Lang.Get("UC_prints_1140") : Lang.Get("UC_prints_1141"); } }
        public string TitleEx
        {
            get {
                // Example: brand "A", title "B", compensate true, pid "1" and vid "2" give "[A]B",
                // then a space and the compensation text, then "[PID:1][VID:2]". The ID part
                // appears only when both pid and vid are non-null.
                return (string.IsNullOrWhiteSpace(_brand) ? string.Empty : ("[" + _brand + "]")) + _title + (_compensate ? (" " + Lang.Get("UC_prints_1146")) : "") + ((_pid != null && _vid != null) ? "[PID:" + _pid + "]" + "[VID:" + _vid + "]" : "");
            }
        }

        public string id { get { return _id; } set { _id = value; } }
        public string UsbPath { get { return _UsbPath; } set { _UsbPath = value; } }
    }
}
