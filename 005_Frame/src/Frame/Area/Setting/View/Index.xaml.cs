/*
 * Code-behind for the settings window, a BaseWindow whose markup holds only a ZComboBox named
 * cbBrand; the constructor just loads that markup.
 */
#region Using Directives

using SKIN.BaseControl;

using System;
using System.Windows;
using System.Windows.Controls;
using VehicleInfo.UIEntity;
using Common;
using Lierda.WPFHelper;
using Common.UIFrame.View;
using Business.Entity;
using Business;
using Business.Setting;
#endregion Using Directives

namespace Frame.Area.Setting.View
{
    public partial class Index : BaseWindow
    {
        public Index()
        {

            InitializeComponent();

        }

    }
}
