/*
 * Helpers of the design screen's code-behind: run a piece of setup with its failure logged and
 * shown instead of thrown, and find elements in the visual tree (the first descendant of a type,
 * applying templates on the way; the i-th visual child).
 */
using Common;
using System;
using System.Windows;
using System.Windows.Media;

namespace CanvasView.Design
{
    public static class VisualExtensions
    {
        public static void ExceptionCatchEvent(this FrameworkElement element, Action action)
        {
            try
            {
                action();
            }
            catch (Exception ex)
            {
                LogHelper.Error(element.GetType().Name, ex);
                MessageService.Show(ex.Message);
            }
        }

        public static T FindVisualChild<T>(this DependencyObject parent) where T : DependencyObject
        {
            (parent as FrameworkElement)?.ApplyTemplate();
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i);
                var found = child as T ?? child.FindVisualChild<T>();
                if (found != null)
                    return found;
            }
            return null;
        }

        public static DependencyObject GetChild(this DependencyObject parent, int index)
        {
            return VisualTreeHelper.GetChild(parent, index);
        }
    }
}
