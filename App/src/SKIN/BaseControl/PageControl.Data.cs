/*
 * The page lists behind PageControl. obCollection holds one PageModel per page from 1 to
 * TotalPage; obShortView holds one entry per block of pageSize pages plus the blank entry (Page 0)
 * whose PageSize marks the window shown. Both are built once per TotalPage and kept in htCount,
 * which the control clears when it unloads. initBeginPage keeps the three window starts that
 * CreatePageDataSource moves in steps of ten.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace SKIN.BaseControl
{
    public partial class PageControl
    {
        private int pageSize = 10;

        private int[] initBeginPage = new int[] { 1, 1, 1 };

        private readonly Hashtable htCount = new Hashtable();

        private ObservableCollection<PageModel> obCollection
        {
            get { CreateObCollection(); return ((ObservableCollection<PageModel>[])htCount[TotalPage])[0]; }
        }

        private ObservableCollection<PageModel> obShortView
        {
            get { CreateObCollection(); return ((ObservableCollection<PageModel>[])htCount[TotalPage])[1]; }
        }

        /// <summary>
        /// Builds the page lists for the current TotalPage if they are not built yet, and fills an
        /// empty page list with the first ShowPageCount pages.
        /// </summary>
        private void CreateObCollection()
        {
            if (!htCount.ContainsKey(TotalPage))
            {
                var pages = Enumerable.Range(1, Math.Max(TotalPage, 0))
                    .Select(p => new PageModel { Page = p, TitleText = p.ToString() }).ToObservableCollection();
                var blocks = new[] { new PageModel { Page = 0, TitleText = "…" } }
                    .Concat(Enumerable.Range(1, Math.Max(TotalPage, 0) / pageSize)
                    .Select(b => new PageModel { Page = b * pageSize, TitleText = (b * pageSize).ToString() })).ToObservableCollection();
                htCount[TotalPage] = new[] { pages, blocks };
            }
            if (pagelistbox != null && pagelistbox.ItemsSource == null)
            {
                pagelistbox.ItemsSource = ((ObservableCollection<PageModel>[])htCount[TotalPage])[0].Take(ShowPageCount).ToObservableCollection();
            }
        }
    }

    public static class PageCollectionExtensions
    {
        public static ObservableCollection<T> ToObservableCollection<T>(this IEnumerable<T> source)
        {
            return new ObservableCollection<T>(source);
        }
    }
}
