/*
 * Sets up the brand, series, year and model selectors. When a start brand is configured, it loads
 * the brands, selects that brand and then loads the dependent lists.
 */
using System.Data;
using System.Windows;
using System.Windows.Controls;
using Business.Entity;
using SKIN.BaseControl;
using Common.Base;
using System;

namespace Frame.Area.CarData.View
{
    public partial class CarDataUserCtrl : UserControl
    {
        public CarDataUserCtrl()
        {
            InitializeComponent();
            if (Loader.Frm_Main != null && Loader.Frm_Main.imgPreviewSearch != null)
            {
                Loader.Frm_Main.imgPreviewSearch.Visibility = Visibility.Collapsed;
            }
            if (!string.IsNullOrEmpty(Config.Instance.GetLoginConfig().InitBrand))
            {
                // The handler is attached before ComboDataLoad, so it is in place when the brand
                // data arrives. It expects a DataSet and selects the configured brand after
                // ConverterFactory converts it for the configured category.
                cbBrand.InitilData += delegate (object dataset)
                {
                    try
                    {
                        DataSet brandDataset = (DataSet)dataset;
                        cbBrand.UpdateBrandComboBox(brandDataset);
                        cbBrand.SetSelectedItem(ConverterFactory.BrandNameConverter(Config.Instance.GetLoginConfig().PreDataCategory, Config.Instance.GetLoginConfig().InitBrand));
                        //加载下拉框
                        cbSerie.ComboDataLoad();
                        cbYear.ComboDataLoad();
                        cbModel.ComboDataLoad();

                    }
                    catch (Exception)
                    {

                        // Any failure is swallowed; the finally block still hides the main
                        // window's GridList.
                        return;
                    }
                    finally
                    {
                        if (Loader.Frm_Main != null)
                            Loader.Frm_Main.GridList.Visibility = Visibility.Collapsed;
                    }
                };
                cbBrand.ComboDataLoad();
            }
        }
    }


}
