/*
 * Draws an editing frame with eight resize handles and four rotate icons around a selection, and
 * turns frame operations into changes on the selected polygons or image. A press on a handle or
 * icon raises StartRotating, ZoomStart or TensileStart. On a left press it also captures the mouse
 * and stores either the press point in Tools.ZLocation or a start angle. Callers then drive the
 * Preview methods for live feedback on Tools.RotateRect, and finish with a commit method such as
 * Zoom, ZoomByCent, Tensile or ZoomImage. SetPolygons or SetImage must run first, because they
 * hand the enable flags to Tools and fill SourceRect. The image methods need SelectedImage to be
 * set and branch on whether its encode is empty.
 */
using System;
using System.CodeDom.Compiler;
using System.Linq;
using CanvasView.EditMudle;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Common.UIFrame.Control.List;
using CanvasView.Model;
namespace CanvasView.Design.Control {
    public partial class EditRect : UserControl {
        /// <summary>
        /// Backing flag for RotateEnable; SetPolygons and SetImage copy it into Tools.
        /// </summary>
        private bool renable = true;
        /// <summary>
        /// Backing flag for ZoomEnable; SetPolygons and SetImage copy it into Tools.
        /// </summary>
        private bool zenable = true;
        /// <summary>
        /// Mode that Zoom passes to Tools.RotateRect.Zoom; ZoomByCent and Tensile pass fixed modes
        /// instead.
        /// </summary>
        public ZoomType ZoomType = ZoomType.Scale;
        public TensileType TensileType = TensileType.Centre;
        /// <summary>
        /// Parameterless delegate types behind the three start events.
        /// </summary>
        public delegate void _StartRotating();
        public delegate void _TensileStart();
        public delegate void _ZoomStart();
        /// <summary>
        /// Selection being edited. SetPolygons replaces it, and every commit method zooms each
        /// element's Control.
        /// </summary>
        public PList<KPolygon> Polygons = new PList<KPolygon>();
        /// <summary>
        /// Image the image methods work on; it must be set before any of them runs.
        /// </summary>
        public KImage SelectedImage;
        /// <summary>
        /// Rect returned by Tools.SetRotateRect for the current selection, exposed read-only as
        /// SourceRect.
        /// </summary>
        private Rect sourcerec;
        private Point location = new Point();
        private Size rectsize = new Size();
        /// <summary>
        /// Angle stored by RotateAngle and SetRotate; after RotateAngle it holds the value minus
        /// the parent's rotation.
        /// </summary>
        private double angle = 0;
        /// <summary>
        /// Angle from Cent to the pointer at the moment of a rotate press, set in Rotate_MouseDown.
        /// </summary>
        private double RotateStartAngle = 0;
        public EditRect() {
            InitializeComponent();
        }
        #region 属性
        /// <summary>
        /// False collapses the four rotate icons; true only stores the flag and does not show the
        /// icons again here.
        /// </summary>
        public bool RotateEnable {
            get { return this.renable; }
            set {
                this.renable = value;
                if (!value) {
                    RotateIconOne.Visibility = Visibility.Collapsed;
                    RotateIconTwo.Visibility = Visibility.Collapsed;
                    RotateIconThree.Visibility = Visibility.Collapsed;
                    RotateIconFour.Visibility = Visibility.Collapsed;
                }
            }
        }
        /// <summary>
        /// False collapses the four corner and four side handles; true only stores the flag and
        /// leaves their visibility as it is.
        /// </summary>
        public bool ZoomEnable {
            get { return this.zenable; }
            set {
                this.zenable = value;
                if (!value) {
                    LeftTop.Visibility = Visibility.Collapsed;
                    RightTop.Visibility = Visibility.Collapsed;
                    LeftDown.Visibility = Visibility.Collapsed;
                    RightDown.Visibility = Visibility.Collapsed;
                    TopPoint.Visibility = Visibility.Collapsed;
                    RightPoint.Visibility = Visibility.Collapsed;
                    LeftPoint.Visibility = Visibility.Collapsed;
                    DownPoint.Visibility = Visibility.Collapsed;
                }
            }
        }
        /// <summary>
        /// Stored point only; setting it does not move the control.
        /// </summary>
        public Point Location {
            get { return this.location; }
            set { this.location = value; }
        }
        public Rect SourceRect { get { return this.sourcerec; } }
        /// <summary>
        /// Frame rectangle centred on the origin: a 100 x 60 size gives (-50, -30, 100, 60).
        /// </summary>
        public Rect Rect { get { return new Rect(-this.rectsize.Width / 2, -this.rectsize.Height / 2, this.rectsize.Width, this.rectsize.Height); } }
        /// <summary>
        /// Also sizes the RectRange border to match, using the same -1024 margins that
        /// UserControl_SizeChanged applies.
        /// </summary>
        public Size RectSize {
            get { return this.rectsize; }
            set {
                this.rectsize = value;
                RectRange.Margin = new Thickness(-1024, -1024, -1024, -1024);
                RectRange.Width = this.rectsize.Width;
                RectRange.Height = this.rectsize.Height;
            }
        }
        /// <summary>
        /// Applies the rotation net of the parent's own rotation, so the two combine to the value
        /// given. Setting 30 under a parent rotated by 10 stores and applies 20, and the getter
        /// then returns 20. The parent's angle comes from its RenderTransform when that is a
        /// RotateTransform, or from the last child of a TransformGroup when that child is one.
        /// </summary>
        public double RotateAngle {
            get { return this.angle; }
            set {
                this.angle = value;
                RotateTransform rt = this.RenderTransform as RotateTransform;
                UIElement parentX = this.Parent as UIElement;
                if (parentX != null) {
                    Transform tranfs = parentX.RenderTransform;
                    if (tranfs != null) {
                        RotateTransform rtt = tranfs as RotateTransform;
                        TransformGroup ttg = tranfs as TransformGroup;
                        if ((ttg != null)) {
                            Transform[] chidrens = (ttg as TransformGroup).Children.ToArray();
                            if (chidrens.Length > 0) {
                                // Only the last child of the group is examined.
                                Transform magicTransform = chidrens[chidrens.Length - 1];
                                if (magicTransform is RotateTransform) {
                                    rtt = magicTransform as RotateTransform;
                                }
                            }
                        }
                        if (rtt != null) {
                            this.angle -= rtt.Angle;
                        }
                    }
                }
                // Writes to the RotateTransform declared as this control's RenderTransform in
                // XAML.
                rt.Angle = this.angle;
            }
        }
        /// <summary>
        /// Centre of the control's own RotateTransform, used as the pivot when a rotate drag
        /// starts.
        /// </summary>
        public Point Cent {
            get {
                Point p = new Point();
                RotateTransform rt = this.RenderTransform as RotateTransform;
                p.X += rt.CenterX;
                p.Y += rt.CenterY;
                return p;
            }
        }
        #endregion
        #region 变换/选择
        /// <summary>
        /// Raised by a press of any mouse button on a rotate icon.
        /// </summary>
        public event _StartRotating StartRotating {
            add { this.startRotatingHandler += value; }
            remove { this.startRotatingHandler -= value; }
        }
        private _StartRotating startRotatingHandler;
        private void Rotate_MouseDown(object sender, MouseButtonEventArgs e) {
            if (this.startRotatingHandler != null) {
                this.startRotatingHandler();
            }
            // The event has already fired at this point, so right or middle presses still notify
            // listeners but start no drag.
            if (e.ChangedButton != MouseButton.Left) {
                return;
            }
            IInputElement ie = sender as IInputElement;
            if (ie != null) {
                // Capturing keeps mouse moves coming to the icon after the pointer leaves it.
                Mouse.Capture(ie);
            }
            this.RotateStartAngle = this.Cent.GetAngle(e.GetPosition(Application.Current.MainWindow));
        }
        #endregion
        #region 设置约束区域和点阵
        /// <summary>
        /// Sets the stored angle and this control's rotation directly, with no parent compensation
        /// unlike RotateAngle. Inside a TransformGroup, every RotateTransform child gets the same
        /// angle.
        /// </summary>
        public void SetRotate(double ang) {
            this.angle = ang;
            Transform rt = this.RenderTransform as Transform;
            if (rt != null) {
                if (rt is RotateTransform) {
                    RotateTransform rsf = (rt as RotateTransform);
                    rsf.Angle = ang;
                } else if (rt is TransformGroup) {
                    TransformGroup chidrens = (rt as TransformGroup);
                    Transform[] rts = chidrens.Children.ToArray();
                    if (rts != null) {
                        foreach (Transform t in rts) {
                            if (t is RotateTransform) {
                                RotateTransform rsf = (t as RotateTransform);
                                rsf.Angle = ang;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Same angle update as SetRotate, but on Tools.RotateRect.Transform, leaving this
        /// control's own angle untouched.
        /// </summary>
        public void PreviewRotate(double ang) {
            Transform rt = Tools.RotateRect.Transform;
            if (rt != null) {
                if (rt is RotateTransform) {
                    RotateTransform rsf = (rt as RotateTransform);
                    rsf.Angle = ang;
                } else if (rt is TransformGroup) {
                    TransformGroup chidrens = (rt as TransformGroup);
                    Transform[] rts = chidrens.Children.ToArray();
                    if (rts != null) {
                        foreach (Transform t in rts) {
                            if (t is RotateTransform) {
                                RotateTransform rsf = (t as RotateTransform);
                                rsf.Angle = ang;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 预览旋转图片
        /// </summary>
        /// <param name="ang">角度</param>
        public void PreviewRotateImage(double ang) {
            // Does nothing unless Tools.RotateRect.Element is null.
            if (Tools.RotateRect.Element == null) {
                Point sourceLocation = this.SelectedImage.Location;
                Size size = new Size(this.SelectedImage.Width, this.SelectedImage.Height);
                // Both branches place the preview box half the image size up and to the left of
                // the image's Location.
                if (this.SelectedImage.encode.Length == 0) {
                    try {
                        Tools.RotateRect.Location = new Point(sourceLocation.X - size.Width / 2, sourceLocation.Y - size.Height / 2);
                    } catch (Exception) {
                        // 捕获异常
                    }
                } else {
                    try {
                        Tools.RotateRect.Location = new Point(sourceLocation.X - size.Width / 2, sourceLocation.Y - size.Height / 2);
                    } catch (Exception) {
                        // 捕获异常
                    }
                }
                // Pivot for both rotations is the image's Location plus half its size.
                Tools.RotateRect.Cent = new Point(
                    this.SelectedImage.Location.X + SelectedImage.Width / 2,
                    this.SelectedImage.Location.Y + SelectedImage.Height / 2
                );
                // 旋转
                RotateTransform rts1 = new RotateTransform();
                rts1.Angle = this.SelectedImage.Angle;
                rts1.CenterX = Tools.RotateRect.Cent.X;
                rts1.CenterY = Tools.RotateRect.Cent.Y;
                RotateTransform rts2 = new RotateTransform();
                // The second rotation adds the preview delta to OAngle and is stacked after the
                // image's current Angle.
                rts2.Angle = this.SelectedImage.OAngle + ang;
                rts2.CenterX = Tools.RotateRect.Cent.X;
                rts2.CenterY = Tools.RotateRect.Cent.Y;
                TransformGroup tfg = new TransformGroup();
                try {
                    tfg.Children.Add(rts1);
                    tfg.Children.Add(rts2);
                } catch (Exception) {
                    // 捕获异常
                }
                Tools.RotateRect.RotateTransform(tfg);
                // 缩放预览
                this.SelectedImage.ZAngle = ang;
                // Folds the delta into -90..90 (120 becomes -60) before the second rotate call and
                // the compression step.
                ang = this.TransRotateAngle(ang);
                Tools.RotateRect.RotateTransform(this.SelectedImage.Angle + ang);
                // 根据旋转角度压缩图片
                Point ncenter = Tools.RotateRect.RectCent;
                // Rotates ZPoint1 and ZPoint2 about the new centre. Their offset divided by half
                // the image size, plus one, gives a factor per axis: width 100 and an X offset of
                // -10 give -10 / 50 + 1 = 0.8.
                Point start = PolygonHelper.Operation.CaculatePointRotate(ncenter, this.SelectedImage.ZPoint1, ang);
                Point end = PolygonHelper.Operation.CaculatePointRotate(ncenter, this.SelectedImage.ZPoint2, ang);
                end.X = (end.X - start.X) / (size.Width / 2) + 1;
                end.Y = (end.Y - start.Y) / (size.Height / 2) + 1;
                Tools.RotateRect.Zoom(end);
                // The box is then reset to the rect that CaculateInCircle returns for the new
                // centre and half the box height.
                Rect ableRect = PolygonHelper.Operation.CaculateInCircle(ncenter, Tools.RotateRect.Height / 2);
                Tools.RotateRect.Location = new Point(ableRect.X, ableRect.Y);
                Tools.RotateRect.RectSize = new Size(ableRect.Width, ableRect.Height);
            }
        }

        /// <summary>
        /// The flags are copied to Tools before SetRotateRect, and the tool's SelectedImage is
        /// cleared so polygon mode starts with no image.
        /// </summary>
        public void SetPolygons(PList<KPolygon> pls) {
            this.Polygons = pls;
            Tools.RotateEnable = this.renable;
            Tools.ZoomEnable = this.zenable;
            Tools.SelectedImage = null;
            sourcerec = Tools.SetRotateRect(Polygons);
        }
        /// <summary>
        /// Drops the selection and the image and hides the frame.
        /// </summary>
        public void ClearEditControls_FunctionArea() {
            SetPolygons(new PList<KPolygon>());
            this.SelectedImage = null;
            this.Visibility = Visibility.Collapsed;
        }
        /// <summary>
        /// Setting RotateAngle to 0 still goes through parent compensation, leaving the stored
        /// angle at minus the parent's rotation.
        /// </summary>
        public void SetInfo(Rect rec) {
            RectSize = rec.Size;
            Location = rec.Location;
            RotateAngle = 0;
        }
        /// <summary>
        /// Unlike SetPolygons, this leaves Tools.SelectedImage as it is.
        /// </summary>
        public void SetImage(KImage img) {
            Tools.RotateEnable = this.renable;
            Tools.ZoomEnable = this.zenable;
            sourcerec = Tools.SetRotateRect(img);
        }
        #endregion
        #region 缩放
        /// <summary>
        /// Raised by the four corner handles.
        /// </summary>
        public event _ZoomStart ZoomStart {
            add { this.zoomStartHandler += value; }
            remove { this.zoomStartHandler -= value; }
        }
        private _ZoomStart zoomStartHandler;
        /// <summary>
        /// 角度转换
        /// </summary>
        /// <param name="ang">角度</param>
        public double TransRotateAngle(double ang) {
            // Ranges are tested in order. So -90 takes the first branch and becomes 90, 90 takes
            // the third and stays 90, -150 gives 30, 120 gives -60, and anything outside -180..180
            // gives 0.
            if (ang >= -180 && ang <= -90) {
                return 180 + ang;
            } else if (ang >= -90 && ang <= 0) {
                return ang;
            } else if (ang >= 0 && ang <= 90) {
                return ang;
            } else if (ang >= 90 && ang <= 180) {
                return -180 + ang;
            } else {
                return 0;
            }
        }
        /// <summary>
        /// 预览缩放
        /// </summary>
        /// <param name="per"></param>
        public void PreviewZoom(double per) {
            // Scales only Tools.RotateRect, uniformly by per, and copies its computed location and
            // size back; the selection itself is not touched.
            Tools.RotateRect.Zoom(new Point(per, per));
            Tools.RotateRect.Location = Tools.RotateRect.RectLocation;
            Tools.RotateRect.RectSize = Tools.RotateRect.TransSize;
        }
        public void PreviewZoomByCent(double per) {
            Tools.RotateRect.Zoom(new Point(per, per));
            Tools.RotateRect.Location = Tools.RotateRect.RectLocation;
            Tools.RotateRect.RectSize = Tools.RotateRect.TransSize;
        }
        /// <summary>
        /// The stretch preview applies one factor to both axes, exactly as PreviewZoom does.
        /// </summary>
        public void PreviewTensile(double per) {
            Tools.RotateRect.Zoom(new Point(per, per));
            Tools.RotateRect.Location = Tools.RotateRect.RectLocation;
            Tools.RotateRect.RectSize = Tools.RotateRect.TransSize;
        }
        /// <summary>
        /// 缩放
        /// </summary>
        /// <param name="per"></param>
        public void Zoom(double per) {
            // Commit step. The box is zoomed with ZoomType, its resulting location and size are
            // taken, and then it is zoomed by 1/per (2 followed by 0.5). A per of 0 gives an
            // infinite inverse in double arithmetic.
            Tools.RotateRect.Zoom(new Point(per, per), this.ZoomType);
            Tools.RotateRect.Location = Tools.RotateRect.RectLocation;
            Tools.RotateRect.RectSize = Tools.RotateRect.TransSize;
            Tools.RotateRect.Zoom(new Point(1 / per, 1 / per));
            // Each polygon control gets the same per followed by its 1/per.
            this.Polygons.ForEach(e => { e.Control.Zoom(new Point(per, per)); e.Control.Zoom(new Point(1 / per, 1 / per)); });
            // The frame size follows the box size read after the inverse zoom.
            RectSize = Tools.RotateRect.TransSize;
        }
        public void ZoomByCent(double per) {
            // Same commit as Zoom, but always with CentreMove, whatever ZoomType holds.
            Tools.RotateRect.Zoom(new Point(per, per), ZoomType.CentreMove);
            Tools.RotateRect.Location = Tools.RotateRect.RectLocation;
            Tools.RotateRect.RectSize = Tools.RotateRect.TransSize;
            Tools.RotateRect.Zoom(new Point(1 / per, 1 / per));
            this.Polygons.ForEach(e => { e.Control.Zoom(new Point(per, per)); e.Control.Zoom(new Point(1 / per, 1 / per)); });
            RectSize = Tools.RotateRect.TransSize;
        }
        public void Tensile(double per) {
            // Same commit again, with the Centre stretch mode and the same factor on both axes.
            Tools.RotateRect.Zoom(new Point(per, per), TensileType.Centre);
            Tools.RotateRect.Location = Tools.RotateRect.RectLocation;
            Tools.RotateRect.RectSize = Tools.RotateRect.TransSize;
            Tools.RotateRect.Zoom(new Point(1 / per, 1 / per));
            this.Polygons.ForEach(e => { e.Control.Zoom(new Point(per, per)); e.Control.Zoom(new Point(1 / per, 1 / per)); });
            RectSize = Tools.RotateRect.TransSize;
        }
        /// <summary>
        /// 图片预览移动
        /// <param name="img">图片对象</param>
        /// <param name="xf">x位移</param>
        /// <param name="yf">y位移</param>
        /// </summary>
        public void PreviewMoveImage(KImage img, double xf, double yf) {
            // When the box rotation is exactly the negative of the image angle, the offset is
            // added directly, so (10, 0) moves the box 10 to the right. Otherwise the offset is
            // first rotated about the origin by -(image angle + box angle) and then mapped through
            // the box transform's matrix.
            if (Tools.RotateRect.RotateTransformR.Angle != -img.Angle) {
                Point imgLocation = img.Location;
                Point sxf = new Point(xf, yf);
                Point nsxf = Tools.RotateRect.Transform.Value.Transform(PolygonHelper.Operation.CaculatePointRotate(new Point(0, 0), sxf, -img.Angle - Tools.RotateRect.RotateTransformR.Angle));
                Tools.RotateRect.Location = new Point(imgLocation.X + nsxf.X, imgLocation.Y + nsxf.Y);
            } else {
                Tools.RotateRect.Location = new Point(img.Location.X + xf, img.Location.Y + yf);
            }
        }
        /// <summary>
        /// 图片预览缩放
        /// </summary>
        /// <param name="per">新比例</param>
        public void PreviewZoomImage(double per) {
            // Images with an empty encode use the plain preview. Others divide out the control's
            // current ZX and ZY so that per is relative to the unscaled image: ZX 2 and per 1.5
            // give 0.75.
            if (this.SelectedImage.encode.Length == 0) {
                PreviewZoom(per);
            } else {
                double per1 = 1.0 / this.SelectedImage.Control.ZX;
                double per2 = 1.0 / this.SelectedImage.Control.ZY;
                Tools.RotateRect.Zoom(new Point(per * per1, per * per2));
                Tools.RotateRect.RectSize = Tools.RotateRect.TransSize;
                // Adds Tools.angle to the box angle after the resize.
                Tools.RotateRect.Angle += Tools.angle;
            }
        }
        public void PreviewZoomImageByCent(double per) {
            // CentreMove variant of PreviewZoomImage.
            if (this.SelectedImage.encode.Length == 0) {
                PreviewZoomByCent(per);
            } else {
                double per1 = 1.0 / this.SelectedImage.Control.ZX;
                double per2 = 1.0 / this.SelectedImage.Control.ZY;
                Tools.RotateRect.Zoom(new Point(per * per1, per * per2), ZoomType.CentreMove);
                Tools.RotateRect.RectSize = Tools.RotateRect.TransSize;
                Tools.RotateRect.Angle += Tools.angle;
            }
        }
        public void ZoomImage(double per) {
            // For encoded images the commit changes the image model itself rather than zooming
            // controls.
            if (this.SelectedImage.encode.Length == 0) {
                Zoom(per);
            } else {
                // The centre point p is taken before Width and Height change, so it stays fixed
                // while the image is resized.
                Point p = PolygonHelper.Operation.HitPointTransPoint(this.SelectedImage.Location, this.SelectedImage.Width, this.SelectedImage.Height, Tools.RotateRect.PlocationX, Tools.RotateRect.PlocationY);
                // encode is copied into encode1 before scaling.
                this.SelectedImage.encode1 = this.SelectedImage.encode;
                this.SelectedImage.Width *= (float)per;
                this.SelectedImage.Height *= (float)per;
                // Places the image so that p remains its centre, with a negative SX or SY flipping
                // the sign of that half-size term. Width 100, per 1.2, p.X 200 and SX >= 0 give
                // Width 120 and X 140.
                this.SelectedImage.Location = new Point(p.X - (this.SelectedImage.Width / 2) * (this.SelectedImage.SX < 0 ? -1 : 1), p.Y - (this.SelectedImage.Height / 2) * (this.SelectedImage.SY < 0 ? -1 : 1));
                // With exactly one axis mirrored, X is moved right by the new width.
                if ((this.SelectedImage.SX < 0 && this.SelectedImage.SY >= 0) || (this.SelectedImage.SX >= 0 && this.SelectedImage.SY < 0)) {
                    this.SelectedImage.Location = new Point(this.SelectedImage.Location.X + this.SelectedImage.Width, this.SelectedImage.Location.Y);
                }
                RectSize = Tools.RotateRect.TransSize;
                Tools.RotateRect.Angle += this.SelectedImage.Angle;
            }
        }
        /// <summary>
        /// Resets the preview box to an image. Zooming by 1/ZX and 1/ZY divides out its current
        /// factors. The angle is set to cancel RotateTransformR's angle and then the image angle is
        /// added. Location is rotated about Cent by -(image angle + that angle).
        /// </summary>
        public void UpdateToImage(KImage val) {
            Tools.RotateRect.Zoom(new Point(1.0 / Tools.RotateRect.ZX, 1.0 / Tools.RotateRect.ZY));
            Tools.RotateRect.Angle = -Tools.RotateRect.RotateTransformR.Angle;
            Tools.RotateRect.Angle += val.Angle;
            Tools.RotateRect.RectSize = Tools.RotateRect.TransSize;
            Point p = PolygonHelper.Operation.CaculatePointRotate(Tools.RotateRect.Cent, Tools.RotateRect.Location, -val.Angle - Tools.RotateRect.RotateTransformR.Angle);
            Tools.RotateRect.Location = p;
        }
        /// <summary>
        /// Raised by the four side handles.
        /// </summary>
        public event _TensileStart TensileStart {
            add { this.tensileStartHandler += value; }
            remove { this.tensileStartHandler -= value; }
        }
        private _TensileStart tensileStartHandler;
        /// <summary>
        /// Corner handle press: ZoomStart fires for any button. Only the left button captures the
        /// mouse and stores the press point, in main-window coordinates, in Tools.ZLocation.
        /// </summary>
        private void LeftTop_MouseDown(object sender, MouseButtonEventArgs e) {
            if (this.zoomStartHandler != null) {
                this.zoomStartHandler();
            }
            if (e.ChangedButton != MouseButton.Left) {
                return;
            }
            IInputElement ie = sender as IInputElement;
            if (ie != null) {
                Mouse.Capture(ie);
            }
            Tools.ZLocation = e.GetPosition(Application.Current.MainWindow);
        }
        /// <summary>
        /// Same steps as LeftTop_MouseDown for the top-right handle.
        /// </summary>
        private void RightTop_MouseDown(object sender, MouseButtonEventArgs e) {
            if (this.zoomStartHandler != null) {
                this.zoomStartHandler();
            }
            if (e.ChangedButton != MouseButton.Left) {
                return;
            }
            IInputElement ie = sender as IInputElement;
            if (ie != null) {
                Mouse.Capture(ie);
            }
            Tools.ZLocation = e.GetPosition(Application.Current.MainWindow);
        }
        private void LeftDown_MouseDown(object sender, MouseButtonEventArgs e) {
            if (this.zoomStartHandler != null) {
                this.zoomStartHandler();
            }
            if (e.ChangedButton != MouseButton.Left) {
                return;
            }
            IInputElement ie = sender as IInputElement;
            if (ie != null) {
                Mouse.Capture(ie);
            }
            Tools.ZLocation = e.GetPosition(Application.Current.MainWindow);
        }
        private void RightDown_MouseDown(object sender, MouseButtonEventArgs e) {
            if (this.zoomStartHandler != null) {
                this.zoomStartHandler();
            }
            if (e.ChangedButton != MouseButton.Left) {
                return;
            }
            IInputElement ie = sender as IInputElement;
            if (ie != null) {
                Mouse.Capture(ie);
            }
            Tools.ZLocation = e.GetPosition(Application.Current.MainWindow);
        }
        #endregion
        #region 拉伸
        /// <summary>
        /// Side handles follow the corner pattern, but raise TensileStart.
        /// </summary>
        private void TopPoint_MouseDown(object sender, MouseButtonEventArgs e) {
            if (this.tensileStartHandler != null) {
                this.tensileStartHandler();
            }
            if (e.ChangedButton != MouseButton.Left) {
                return;
            }
            IInputElement ie = sender as IInputElement;
            if (ie != null) {
                Mouse.Capture(ie);
            }
            Tools.ZLocation = e.GetPosition(Application.Current.MainWindow);
        }
        private void RightPoint_MouseDown(object sender, MouseButtonEventArgs e) {
            if (this.tensileStartHandler != null) {
                this.tensileStartHandler();
            }
            if (e.ChangedButton != MouseButton.Left) {
                return;
            }
            IInputElement ie = sender as IInputElement;
            if (ie != null) {
                Mouse.Capture(ie);
            }
            Tools.ZLocation = e.GetPosition(Application.Current.MainWindow);
        }
        private void LeftPoint_MouseDown(object sender, MouseButtonEventArgs e) {
            if (this.tensileStartHandler != null) {
                this.tensileStartHandler();
            }
            if (e.ChangedButton != MouseButton.Left) {
                return;
            }
            IInputElement ie = sender as IInputElement;
            if (ie != null) {
                Mouse.Capture(ie);
            }
            Tools.ZLocation = e.GetPosition(Application.Current.MainWindow);
        }
        private void DownPoint_MouseDown(object sender, MouseButtonEventArgs e) {
            if (this.tensileStartHandler != null) {
                this.tensileStartHandler();
            }
            if (e.ChangedButton != MouseButton.Left) {
                return;
            }
            IInputElement ie = sender as IInputElement;
            if (ie != null) {
                Mouse.Capture(ie);
            }
            Tools.ZLocation = e.GetPosition(Application.Current.MainWindow);
        }
        #endregion
        #region 尺寸更改
        /// <summary>
        /// Each handle is moved from the grid centre by half the new size, with the signs set
        /// below; side handles move along one axis only. For 200 x 100, the corners sit 100 and 50
        /// away from the centre.
        /// </summary>
        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e) {
            double halfWidth = e.NewSize.Width / 2;
            double halfHeight = e.NewSize.Height / 2;
            RectRange.Margin = new Thickness(-1024, -1024, -1024, -1024);
            RectRange.Width = e.NewSize.Width;
            RectRange.Height = e.NewSize.Height;
            (LeftTop.RenderTransform as TranslateTransform).X = halfWidth;
            (LeftTop.RenderTransform as TranslateTransform).Y = halfHeight;
            (RightTop.RenderTransform as TranslateTransform).X = -halfWidth;
            (RightTop.RenderTransform as TranslateTransform).Y = halfHeight;
            (LeftDown.RenderTransform as TranslateTransform).X = halfWidth;
            (LeftDown.RenderTransform as TranslateTransform).Y = -halfHeight;
            (RightDown.RenderTransform as TranslateTransform).X = -halfWidth;
            (RightDown.RenderTransform as TranslateTransform).Y = -halfHeight;
            (TopPoint.RenderTransform as TranslateTransform).Y = halfHeight;
            (RightPoint.RenderTransform as TranslateTransform).X = -halfWidth;
            (LeftPoint.RenderTransform as TranslateTransform).X = halfWidth;
            (DownPoint.RenderTransform as TranslateTransform).Y = -halfHeight;
        }
        #endregion
    }

}
