/*
 * Image viewer window over ImgViewerViewModel: one image at a time, previous and next.
 * ShowVehiclePictures opens it over the vehicle photos the account sees (VehiclePictureBll: the
 * photo list, then the pictures themselves); the images are handed to the view model once it has
 * loaded, and the first one is shown.
 */
using Business;
using Business.Bll;
using Business.Entity.VehiclePicture;
using Common.Model;
using Common.UIFrame.View;
using Frame.Plugin.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Frame.Plugin.View
{
    public partial class ImgViewer : BaseWindow
    {
        public ImgViewer()
        {
            InitializeComponent();
        }

        private ImgViewerViewModel Model => (ImgViewerViewModel)DataContext;

        public static void ShowVehiclePictures(Window owner)
        {
            var photos = VehiclePictureBll.Instance.GetVehiclePictureList(new Querying<VehiclePictureInput> { Page = 1, Size = 100, Query = new VehiclePictureInput() }) ?? new List<VehiclePictureEntity>();
            var files = photos.Count == 0 ? null : VehiclePictureBll.Instance.GetVehiclePictureInfo(new PhotoDownLoadInput { Ids = photos.Select(p => p.photoId).ToArray(), device = Business.AppContext.Identifier });
            var images = (files?.data ?? new List<photoinfo>()).Select(f => new ImgViewModel { Type = "photo", Md5 = f.md5, Data = Convert.FromBase64String(f.data ?? "") }).ToList();
            var viewer = new ImgViewer { DataContext = new ImgViewerViewModel(), Owner = owner };
            // BaseWindow's own Loaded handler (ViewLoaded) runs first and makes the collection.
            viewer.Loaded += (s, e) =>
            {
                viewer.Model.Source(images);
                viewer.Model.Change(0);
                viewer.Model.Loading = false;
            };
            viewer.ShowDialog();
        }

        private void OnPrevious(object sender, RoutedEventArgs e)
        {
            Model.Change(-1);
        }

        private void OnNext(object sender, RoutedEventArgs e)
        {
            Model.Change(1);
        }
    }
}
