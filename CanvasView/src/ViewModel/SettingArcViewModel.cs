/*
 * Backs an arc-settings dialog: it holds the radius, segment count and a list of five arc types,
 * and keeps one type marked as selected. SelectedCmd receives the clicked ArcOption, clears the
 * Selected flag on the other options and records the clicked one in TypeSelected. ConfirmCmd
 * closes with OK when a type is chosen, the radius is positive and there is at least one segment.
 */
using Common.UIFrame.View;
using GalaSoft.MvvmLight;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;

namespace CanvasView.ViewModel
{
    public class SettingArcViewModel : ViewModelDefault
    {
        private double _radius = 50;
        private int _segments = 24;
        private ArcOption _typeSelected;
        /// <summary>
        /// Only the first option starts with Selected true. The constructor uses that flag to pick
        /// the initial TypeSelected, so without a flagged option TypeSelected would start null.
        /// </summary>
        private ObservableCollection<ArcOption> _typeOptions = new ObservableCollection<ArcOption>
            {
                new ArcOption { Content = "Arc", Value = "Arc", Selected = true },
                new ArcOption { Content = "Sector", Value = "Sector" },
                new ArcOption { Content = "Circle", Value = "Circle" },
                new ArcOption { Content = "Arcline", Value = "Arcline" },
                new ArcOption { Content = "Ring-sector", Value = "Ring-sector" }
            };
        private readonly ICommand _confirmCmd;
        private readonly ICommand _selectedCmd;

        public SettingArcViewModel()
        {
            _confirmCmd = new CommandBase(o => HandleConfirm());
            // The command parameter is cast with as, so anything that is not an ArcOption arrives
            // as null and HandleSelected ignores it.
            _selectedCmd = new CommandBase(arc => HandleSelected(arc as ArcOption));
            _typeSelected = _typeOptions.FirstOrDefault(it => it.Selected);
        }

        /// <summary>
        /// Replacing the collection leaves TypeSelected pointing at the option chosen before;
        /// nothing here reselects from the new list.
        /// </summary>
        public ObservableCollection<ArcOption> TypeOptions
        {
            get => _typeOptions;
            set
            {
                _typeOptions = value;
                RaisePropertyChanged(() => TypeOptions);
            }
        }

        public ArcOption TypeSelected
        {
            get => _typeSelected;
            set
            {
                _typeSelected = value;
                RaisePropertyChanged(() => TypeSelected);
            }
        }

        public double Radius
        {
            get => _radius;
            set
            {
                _radius = value;
                RaisePropertyChanged(() => Radius);
            }
        }

        public int Segments
        {
            get => _segments;
            set
            {
                _segments = value;
                RaisePropertyChanged(() => Segments);
            }
        }

        public ICommand ConfirmCmd => _confirmCmd;
        public ICommand SelectedCmd => _selectedCmd;

        private void HandleConfirm()
        {
            if (TypeSelected != null && Radius > 0 && Segments > 0)
                Close(true);
        }

        /// <summary>
        /// Options are matched by Value ignoring case, so two options with the same Value would
        /// both end up selected. The passed option is flagged again after the loop, so it stays
        /// selected even when it is not one of the instances in TypeOptions.
        /// </summary>
        private void HandleSelected(ArcOption option)
        {
            if (option == null || string.IsNullOrWhiteSpace(option.Value))
                return;

            foreach (var item in TypeOptions)
            {
                item.Selected = string.Equals(item.Value, option.Value, StringComparison.OrdinalIgnoreCase);
            }

            option.Selected = true;
            TypeSelected = option;
        }
    }

    /// <summary>
    /// One entry of the type list: Content is the label, Value is the key HandleSelected compares,
    /// and Selected drives the selection mark. Every setter raises a change even when the value is
    /// unchanged.
    /// </summary>
    public class ArcOption : ViewModelBase
    {
        private string _content;
        private string _value;
        private bool _selected;

        public string Content
        {
            get => _content;
            set
            {
                _content = value;
                RaisePropertyChanged(() => Content);
            }
        }

        public string Value
        {
            get => _value;
            set
            {
                _value = value;
                RaisePropertyChanged(() => Value);
            }
        }

        public bool Selected
        {
            get => _selected;
            set
            {
                _selected = value;
                RaisePropertyChanged(() => Selected);
            }
        }
    }
}
