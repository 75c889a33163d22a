/*
 * Code-behind for the settings window, a BaseWindow with the language (cbBrand) and print unit
 * pickers and the default, reset, save and close buttons; the constructor just loads that markup.
 */
#region Using Directives

using SKIN.BaseControl;

using System;
using System.Windows;
using System.Windows.Controls;
using Common;
using Common.UIFrame.View;
using Business.Entity;
using Business;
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
