/*
 * Tells WPF that the default styles of the SKIN controls (ZComboBox, ZToggleButton,
 * ComboBoxGroup) are in this assembly's Themes/Generic.xaml.
 */
using System.Windows;

[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]
