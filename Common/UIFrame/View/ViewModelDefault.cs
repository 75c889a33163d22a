/*
 * Base of the Frame view models. It adds to MvvmLight's ViewModelBase the load/unload hooks that
 * BaseWindow calls, a PropertyChangedEx hook raised after every change notification, the
 * field-keyed validation rules (GetValidation returns the rules of a field that fail now), and the
 * view settings the frame reads (title, close behaviour, navigation bar). Close asks the window
 * showing the view model to close (BaseWindow does, with the result as its DialogResult).
 */
using GalaSoft.MvvmLight;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Common.UIFrame.View
{
    public class ViewModelDefault : ViewModelBase
    {
        private bool _navBarShow = true;
        private bool _canCloseView;
        private string _title;
        private bool _showSmartServiceBtn;
        private string _viewType;

        /// <summary>
        /// Field name → its rules. SetValidtionRule fills it on the first ViewLoaded.
        /// </summary>
        public IDictionary<string, List<ValidationRule>> ValidationRules { get; } = new Dictionary<string, List<ValidationRule>>();

        public bool NavBarShow { get => _navBarShow; set => Set(ref _navBarShow, value, "NavBarShow"); }

        public bool CanCloseView { get => _canCloseView; set => Set(ref _canCloseView, value, "CanCloseView"); }

        public string Title { get => _title; set => Set(ref _title, value, "Title"); }

        public bool ShowSmartServiceBtn { get => _showSmartServiceBtn; set => Set(ref _showSmartServiceBtn, value, "ShowSmartServiceBtn"); }

        public string ViewType { get => _viewType; set => Set(ref _viewType, value, "ViewType"); }

        /// <summary>
        /// Run by the frame when the view is closed; the argument is the closing view.
        /// </summary>
        public Action<object> CloseAction { get; set; }

        /// <summary>
        /// The page navigation of the shell's work area.
        /// </summary>
        public NavigationService NavigationService => NavigationService.Current;

        /// <summary>
        /// Raised by Close with the dialog result (null: none).
        /// </summary>
        public event Action<bool?> CloseRequested;

        public void Close()
        {
            CloseRequested?.Invoke(null);
        }

        public void Close(bool result)
        {
            CloseRequested?.Invoke(result);
        }

        /// <summary>
        /// Called by BaseWindow when its window has loaded. The rules are set once.
        /// </summary>
        public virtual void ViewLoaded()
        {
            if (ValidationRules.Count == 0)
                SetValidtionRule();
        }

        /// <summary>
        /// Called by BaseWindow when its window has closed.
        /// </summary>
        public virtual void ViewUnLoaded()
        {
        }

        public virtual void SetValidtionRule()
        {
        }

        /// <summary>
        /// The rules of the field that fail now; empty when the field has no rules or all pass.
        /// </summary>
        public List<ValidationRule> GetValidation(string name)
        {
            List<ValidationRule> rules;
            if (name == null || !ValidationRules.TryGetValue(name, out rules))
                return new List<ValidationRule>();
            return rules.Where(r => r.Rule != null && !r.Rule()).ToList();
        }

        public override void RaisePropertyChanged(string propertyName = null)
        {
            base.RaisePropertyChanged(propertyName);
            PropertyChangedEx(propertyName);
        }

        public override void RaisePropertyChanged<T>(Expression<Func<T>> propertyExpression)
        {
            base.RaisePropertyChanged(propertyExpression);
            PropertyChangedEx(GetPropertyName(propertyExpression));
        }

        public void FirePropertyChanged<T>(Expression<Func<T>> propertyExpression)
        {
            RaisePropertyChanged(propertyExpression);
        }

        /// <summary>
        /// Runs after each change notification with the name of the changed property.
        /// </summary>
        protected virtual void PropertyChangedEx(string propertyName)
        {
        }

        /// <summary>
        /// Runs the action on the UI thread (at once when there is none, as in tests).
        /// </summary>
        public void DispatcherUiAction(Action action)
        {
            try
            {
                if (InvokeOnUiThread(action))
                    return;
            }
            catch (System.IO.FileNotFoundException)
            {
                // no WPF in this runtime (tests under Mono)
            }
            action();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static bool InvokeOnUiThread(Action action)
        {
            var dispatcher = System.Windows.Application.Current?.Dispatcher;
            if (dispatcher == null || dispatcher.CheckAccess())
                return false;
            dispatcher.Invoke(action);
            return true;
        }
    }
}
