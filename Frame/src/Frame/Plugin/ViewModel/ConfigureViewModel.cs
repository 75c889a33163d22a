/*
 * Backs an image browser view: ImgViewerViewModel holds the image list, the selected item, a
 * loading flag and a bitmap, and raises a change notification on each set. ViewLoaded must run
 * before Source, because it creates the collection that Source clears and refills before selecting
 * the first item. Change moves the selection by a number of images, round the list, and shows the
 * selected image in ImageBit. ImgViewModel describes one image by type, hash, address and raw bytes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Media.Imaging;
using Common.UIFrame.View;

namespace Frame.Plugin.ViewModel
{
    /// <summary>
    /// 图片浏览基类
    /// </summary>
    public class ImgViewerViewModel : ViewModelDefault
    {
        /// <summary>
        /// Starts true and stays so until a caller sets it false.
        /// </summary>
        bool _loading = true;

        public bool Loading
        {
            get { return _loading; }
            set
            {
                _loading = value;
                this.RaisePropertyChanged("Loading");
            }
        }

        /// <summary>
        /// Null until ViewLoaded creates an empty collection; setting it replaces the whole
        /// collection and notifies bindings.
        /// </summary>
        System.Collections.ObjectModel.ObservableCollection<ImgViewModel> _imageSource = null;

        public System.Collections.ObjectModel.ObservableCollection<ImgViewModel> ImageSource
        {
            get { return  _imageSource ; }
            set
            {
                _imageSource = value;
                this.RaisePropertyChanged("ImageSource");
            }
        }

        ImgViewModel _imageSelected;

        public ImgViewModel ImageSelected
        {
            get { return _imageSelected; }
            set
            {
                _imageSelected = value;
                this.RaisePropertyChanged("ImageSelected");
            }
        }

        BitmapImage _imageBit;

        public BitmapImage ImageBit
        {
            get { return _imageBit; }
            set
            {
                _imageBit = value;
                this.RaisePropertyChanged("ImageBit");
            }
        }

        /// <summary>
        /// 设置图片源
        /// </summary>
        /// <param name="source">图片源</param>
        public void Source(List<ImgViewModel> source)
        {
            // Throws if ViewLoaded has not run yet, since the collection is still null; a null
            // source list also throws.
            ImageSource.Clear();
            source.ForEach(v => ImageSource.Add(v));
            // With three items the first becomes selected; an empty list empties the collection
            // but keeps the old selection.
            if (ImageSource.Count > 0)
                ImageSelected = ImageSource[0];
        }

        public void Change(int width)
        {
            if (ImageSource == null || ImageSource.Count == 0)
                return;
            // -1 from the first image goes to the last one, +1 from the last to the first.
            int index = ((ImageSource.IndexOf(ImageSelected) + width) % ImageSource.Count + ImageSource.Count) % ImageSource.Count;
            ImageSelected = ImageSource[index];
            try
            {
                var bitmap = new BitmapImage();
                bitmap.BeginInit();
                bitmap.CacheOption = BitmapCacheOption.OnLoad;
                if (ImageSelected.Data != null)
                    bitmap.StreamSource = new MemoryStream(ImageSelected.Data);
                else
                    bitmap.UriSource = new Uri(ImageSelected.Url);
                bitmap.EndInit();
                ImageBit = bitmap;
            }
            catch (Exception)
            {
                // bytes or an address that hold no image show none
                ImageBit = null;
            }
            Loading = false;
        }

        public override void ViewLoaded()
        {
            ImageSource = new System.Collections.ObjectModel.ObservableCollection<ImgViewModel>();
        }

        public override void ViewUnLoaded()
        {
            
        }

        /// <summary>
        /// 重新定位图片到选中的位置
        /// </summary>
        public void RelocationImg()
        {
            // Shifts by one and back, a net move of zero.
            Change(1);
            Change(-1);
        }
    }

    /// <summary>
    /// Plain data holder; unlike the viewer's properties, its setters raise no change notification.
    /// </summary>
    public class ImgViewModel : ViewModelDefault
    {
        public ImgViewModel()
        {
            
        }
        public string Type
        {
            get;
            set;
        }

        string _md5;

        public string Md5
        {
            get { return _md5; }
            set { _md5 = value; }
        }
        string _url;

        public string Url
        {
            get { return _url; }
            set { _url = value; }
        }

        byte[] _data;

        public byte[] Data
        {
            get { return _data; }
            set { _data = value; }
        }
    }
}
