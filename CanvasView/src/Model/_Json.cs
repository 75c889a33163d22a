/*
 * Provides an Image subclass whose canvas placement and scale are driven by a two-step render
 * transform, plus data holders for paper sizes, a location lookup reply, login request and reply,
 * and vehicle query lists. KImage must receive its picture through a SetImage overload (each
 * constructor except the parameterless one does this) before Location or ZoomAndMove are used,
 * because those members cast RenderTransform to a TransformGroup holding a ScaleTransform and then
 * a TranslateTransform. PaperDefineItem raises change notifications for binding; the remaining
 * classes only carry values.
 */
using CanvasView.EditMudle;
using Common;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Threading;
using LangRD;
using System;
using System.Collections.Generic;
using System.Security.Permissions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace CanvasView.Model
{
    public partial class KImage : Image
    {
        public KImage(BitmapImage sou)
        {
            SetImage(sou);
        }
        /// <summary>
        /// new Uri(string) needs an absolute path or URI; a relative path throws UriFormatException
        /// before SetImage runs.
        /// </summary>
        public KImage(string path)
        {
            SetImage(new BitmapImage(new Uri(path)));
        }
        public KImage(BitmapSource sou)
        {
            SetImage(sou);
        }
        public KImage(byte[] sou)
        {
            SetImage(sou);
        }

        /// <summary>
        /// Leaves the default RenderTransform in place, so Location and ZoomAndMove throw
        /// InvalidCastException until a SetImage overload has run.
        /// </summary>
        public KImage() { }

        /// <summary>
        /// Read only by ABSSize; as a 1 x 1 size it leaves ABSSize equal to LogicSize.
        /// </summary>
        Size showper = new Size(1, 1);
        double wid;
        double hei;
        /// <summary>
        /// Reads the position as scale centre plus translation on each axis. Right after SetImage
        /// the centre is 0 and the translation is -(wid/2), so X reads -wid/2. The setter writes
        /// only the translation (value minus centre), leaving scale untouched.
        /// </summary>
        public Point Location
        {
            get
            {
                var bas = ((ScaleTransform)(((TransformGroup)this.RenderTransform).Children[0])).CenterX;
                var move = ((TranslateTransform)(((TransformGroup)this.RenderTransform).Children[1])).X;
                var loc = bas + move;
                var bas2 = ((ScaleTransform)(((TransformGroup)this.RenderTransform).Children[0])).CenterY;
                var move2 = ((TranslateTransform)(((TransformGroup)this.RenderTransform).Children[1])).Y;
                var loc2 = bas2 + move2;
                return new Point(loc, loc2);
            }
            set
            {
                var bas = ((ScaleTransform)(((TransformGroup)this.RenderTransform).Children[0])).CenterX;
                var move = value.X - bas;
                ((TranslateTransform)(((TransformGroup)this.RenderTransform).Children[1])).X = move;
                var bas2 = ((ScaleTransform)(((TransformGroup)this.RenderTransform).Children[0])).CenterY;
                var move2 = value.Y - bas2;
                ((TranslateTransform)(((TransformGroup)this.RenderTransform).Children[1])).Y = move2;
            }
        }

        /// <summary>
        /// Declared without override, so it hides FrameworkElement.Width; code holding this object
        /// as Image or FrameworkElement gets the base property instead.
        /// </summary>
        public double Width
        {
            get
            {
                // Example: ActualWidth 100, RenderTransformOrigin.X 50, M11 1, OffsetX -50 gives
                // ((100 - 50) * 2 + 50) * 1 - 50 = 100.
                return ((this.ActualWidth - this.RenderTransformOrigin.X) * 2 + this.RenderTransformOrigin.X) * this.RenderTransform.Value.M11 + this.RenderTransform.Value.OffsetX;
            }
            set
            {
                ScaleRenderAt(1 / this.RenderTransform.Value.M11, 1);
                ScaleRenderAt(value / Width, 1);
            }
        }

        double rotang = 0;
        Point ofst = new Point();
        /// <summary>
        /// Like Width, this hides the base Height and mirrors the Width getter on the Y axis using
        /// M22 and OffsetY.
        /// </summary>
        public double Height
        {
            get
            {
                return ((this.ActualHeight - this.RenderTransformOrigin.Y) * 2 + this.RenderTransformOrigin.Y) * this.RenderTransform.Value.M22 + this.RenderTransform.Value.OffsetY;
            }
            set
            {
                ScaleRenderAt(1, 1 / Height);
                ScaleRenderAt(1, value / Height);
            }
        }

        private void ScaleRenderAt(double scaleX, double scaleY)
        {
            Matrix step = Matrix.Identity;
            step.ScaleAt(scaleX, scaleY, 0, 0);
            if (this.RenderTransform is TransformGroup group)
            {
                if (group.Children.Count > 2 && group.Children[group.Children.Count - 1] is MatrixTransform last)
                    last.Matrix = last.Matrix * step;
                else
                    group.Children.Add(new MatrixTransform(step));
            }
            else
            {
                Matrix whole = this.RenderTransform.Value;
                whole.ScaleAt(scaleX, scaleY, 0, 0);
                this.RenderTransform = new MatrixTransform(whole);
            }
        }
        /// <summary>
        /// Only stores the angle; no transform in this class reads rotang.
        /// </summary>
        public double RotateAngle { get => rotang; set => rotang = value; }

        /// <summary>
        /// The byte, BitmapSource and BitmapImage overloads share one sequence: convert, then build
        /// the transform group from wid and hei.
        /// </summary>
        public bool SetImage(byte[] dta)
        {
            try
            {
                ConvertByteArrayToBitmapSource(dta);

                // wid and hei are read after the conversion call, so that call must run first.
                this.RenderTransformOrigin = new Point(wid/2,hei/2);
                Transform renderTransform = new ScaleTransform(1, 1);
                Transform renderTransform2 = new TranslateTransform(-(wid / 2),-(hei/2));
                RenderOptions.SetBitmapScalingMode(this, BitmapScalingMode.HighQuality);
                // Child order is a contract: Location and ZoomAndMove read Children[0] as
                // ScaleTransform and Children[1] as TranslateTransform.
                TransformGroup group = new TransformGroup();
                group.Children.Add(renderTransform);
                group.Children.Add(renderTransform2);
                this.RenderTransform = group;
                // Every SetImage call adds one more subscription to Loaded, so reloading the same
                // instance stacks handlers.
                this.Loaded += KImage_Loaded;
                return true;
            }
            catch { throw; }
        }

        public bool SetImage(BitmapSource bmp)
        {
            try
            {
                ConvertBitMapSouToArray(bmp);
                this.RenderTransformOrigin = new Point(wid / 2, hei / 2);
                Transform renderTransform = new ScaleTransform(1, 1);
                Transform renderTransform2 = new TranslateTransform(-(wid / 2), -(hei / 2));
                RenderOptions.SetBitmapScalingMode(this, BitmapScalingMode.HighQuality);
                TransformGroup group = new TransformGroup();
                group.Children.Add(renderTransform);
                group.Children.Add(renderTransform2);
                this.RenderTransform = group;
                this.Loaded += KImage_Loaded;
                return true;
            }
            catch { throw; }
        }

        public bool SetImage(BitmapImage bmp)
        {
            try
            {
                ConvertBitMapToArray(bmp);
                this.RenderTransformOrigin = new Point(wid / 2, hei / 2);
                Transform renderTransform = new ScaleTransform(1,1);
                Transform renderTransform2 = new TranslateTransform(-(wid / 2), -(hei / 2));
                RenderOptions.SetBitmapScalingMode(this, BitmapScalingMode.HighQuality);
                TransformGroup group = new TransformGroup();
                group.Children.Add(renderTransform);
                group.Children.Add(renderTransform2);
                this.RenderTransform = group;
                this.Loaded += KImage_Loaded;
                return true;
            }
            catch { throw; }
        }

        private void KImage_Loaded(object sender, RoutedEventArgs e)
        {
        }
        /// <summary>
        /// false maps to Collapsed rather than Hidden, so the image also gives up its layout space.
        /// </summary>
        public bool Visible { get => Visibility == Visibility.Visible; set => Visibility = value ? Visibility.Visible : Visibility.Collapsed; }

        /// <summary>
        /// Example: ActualWidth 420 with showper.Width 1 gives 200 / 210 * 420 = 400, then * 1 /
        /// 100 = 4.
        /// </summary>
        public Size ABSSize => new Size(200 / 210.0 * ActualWidth * showper.Width / 100, 200 / 210.0 * ActualHeight * showper.Height / 100);
        public Size LogicSize => new Size(200 / 210.0 * ActualWidth / 100, 200 / 210.0 * ActualHeight / 100);
        public Rect PreviewZoom(ZoomType tp, double per)
        {
            return new Rect();
        }

        public void Zoom(ZoomType tp, double per)
        {
        }

        public void UnZoom(ZoomType tp, double perv)
        {
        }

        /// <summary>
        /// Scaling is multiplicative against the untransformed ActualWidth: with ActualWidth 400
        /// and val 200, the current ScaleX and ScaleY are halved whatever they were. If ActualWidth
        /// is 0, the ratio is infinite or NaN.
        /// </summary>
        public void ZoomAndMove(double val, double xoffset, double yoffset)
        {
            var scal = val / this.ActualWidth;
            ((ScaleTransform)(((TransformGroup)this.RenderTransform).Children[0])).ScaleX *= scal;
            ((ScaleTransform)(((TransformGroup)this.RenderTransform).Children[0])).ScaleY *= scal;
            // The shift goes through Location, so it moves only the TranslateTransform and keeps
            // the scale centre fixed.
            Location = new Point(Location.X + xoffset, Location.Y + yoffset);

        }

        /// <summary>
        /// Prepending scales around point before the group's existing transforms; delta 0.1 gives a
        /// factor of 1 + 0.15 = 1.15 on both axes.
        /// </summary>
        private void DowheelZoom(TransformGroup group, Point point, double delta)
        {
            Matrix matrix = group.Value;
            matrix.ScaleAtPrepend(1 + delta * 1.5, 1 + delta * 1.5, point.X, point.Y);
            // Replaces the first child with a MatrixTransform, while Location and ZoomAndMove cast
            // that child to ScaleTransform.
            group.Children[0] = new MatrixTransform(matrix);
        }
    }

    /// <summary>
    /// A bindable paper size entry; each property setter goes through Set, which raises
    /// PropertyChanged when the value changes.
    /// </summary>
    public class PaperDefineItem : ObservableObject
    {
        private string paperDefine;
        private double height;
        /// <summary>
        /// Public field: writing it directly skips Set, so bound views receive no change
        /// notification.
        /// </summary>
        public double width;
        private string displayname;

        public string PaperDefine { get => paperDefine; set => Set(ref paperDefine, value); }

        public double Height { get => height; set => Set(ref height, value); }

        public double Width { get => width; set => Set(ref width, value); }

        public string DisPlayName { get => displayname; set => Set(ref displayname, value); }

        public PaperDefineItem()
        {

        }
        /// <summary>
        /// Whether IsCus is true or false, DisPlayName ends up equal to paperDefine.
        /// </summary>
        public PaperDefineItem(string paperDefine, double height, double width, bool IsCus = false, bool isInch = false)
        {
            this.PaperDefine = paperDefine;
            this.Height = height;
            this.Width = width;
            if (IsCus) this.DisPlayName = paperDefine;
            else
            {
                this.DisPlayName = paperDefine;
            }
        }

        public void SetDisPlayName(bool isInch)
        {
        }

        private string MillimeterParseValue(double v, bool isInch)
        {
            return "";
        }
    }

    /// <summary>
    /// A property bag for the caller's location lookup result; every member is a string, with
    /// ErrorMessage alongside the location fields.
    /// </summary>
    public class testJson
    {
        private string ipAddress; 
        private string province; 
        private string provinceCode;
        private string city;
        private string _cityCode;
        private string _region;
        private string _regionCode;
        private string address;
        private string _regionNames; 
        private string errorMessage; 

        public string IpAddress { get => ipAddress; set => ipAddress = value; }

        public string Province { get => province; set => province = value; }

        public string proCode { get => provinceCode; set => provinceCode = value; }

        public string City { get => city; set => city = value; }

        public string cityCode { get => this._cityCode; set => this._cityCode = value; }

        public string region { get => this._region; set => this._region = value; }

        public string regionCode { get => this._regionCode; set => this._regionCode = value; }

        public string Address { get => address; set => address = value; }

        public string regionNames { get => this._regionNames; set => this._regionNames = value; }

        public string ErrorMessage { get => errorMessage; set => errorMessage = value; }
    }
    /// <summary>
    /// Pairs an integer result code with a nested data object exposed through lowercase property
    /// names.
    /// </summary>
    public class TaobaoIpInfo
    {
        private int resultCode; 
        private testJson ipData; 

        public int code { get => resultCode; set => resultCode = value; }

        public testJson data { get => ipData; set => ipData = value; }
    }
    /// <summary>
    /// Login request fields sent as plain public strings, including the caller's IP and its
    /// looked-up location.
    /// </summary>
    internal class LoginReq
    {
        public string Account;
        public string Pass;
        public string SystemInfo;
        public string AppVersion;
        public string AppChannel;
        public string Ip;
        public string IpLocation;
    }

    /// <summary>
    /// Login reply with quota, identity, status and product fields as public fields with no
    /// validation.
    /// </summary>
    internal class LoginResult
    {
        public double Quota;
        public int UserId;
        public double QuotaDay;
        public int Type;
        public int Status;
        public double ShareQuota;
        public int ProductId;
        public int ProductType;
        public int PermissionCount;
    }
    /// <summary>
    /// Query containers: the internal Result types hold one list each, and Years is the only list
    /// of ints, while the public types below name their lists with a List suffix.
    /// </summary>
    internal class QueryStandardResult
    {
        public List<string> Stands;
    }

    public class QueryBrand
    {
        public List<string> BrandList;
    }
    public class QueryYear
    {
        public List<string> YearlList;
    }
    internal class QueryYearResult
    {
        public List<int> Years;
    }
    internal class QueryMakeResult
    {
        public List<string> Makes;
    }
    internal class QueryModelResult
    {
        public List<string> Models;
    }
    internal class QuerySubModelResult
    {
        public List<string> SubModels;
    }
    internal class QuerySeriesResult
    {
        public List<string> Series;
    }
    public class QueryModel
    {
        public List<string> ModelList;
    }
    public class QuerySubModel
    {
        public List<string> SubModelList;
    }
    public class QuerySeries
    {
        public List<string> SeriesList;
    }
    /// <summary>
    /// Wraps the car query reply as a list of CarInfo entries.
    /// </summary>
    internal class QueryCarResult
    {
        public List<CarInfo> Cars;
    }
}
