/*
 * Backs a WPF dialog that picks one Revit ribbon command from a list of checkboxes. The
 * constructor makes a styled checkbox for each ribbon item with a non-empty ButtonID, stores that
 * item in the box's Tag, keeps every box in _allRevitCommands, and pre-checks the box matching the
 * given id. RevitCommandSource is the list the view shows, and the filter text and checked-only
 * switch rebuild it from _allRevitCommands, so checks survive filtering. A Checked handler
 * unchecks the other boxes. Save or Cancel sets WrapRevitRibbonItem before raising CloseWindow, so
 * the caller can read the result when the event fires.
 */
using Prism.Commands;
using Prism.Mvvm;
using Revit.PelbeRen.Models.RevitRibbonItems;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace Revit.PelbeRen.Commands.PelbeRenSettingCommand.ViewModels
{
    internal class AddRevitCommand_ViewModel : BindableBase
    {
        /// <summary>
        /// GetRevitCommands takes the checkBox_common style from this dictionary for every box it
        /// builds.
        /// </summary>
        private ResourceDictionary _resourceDictionary = new ResourceDictionary()
        {
            Source = new Uri("pack://application:,,,/Revit.PelbeRen;component/Styles/PelbeRenStyle.xaml")
        };

        /// <summary>
        /// Id passed to the constructor; OnCancelCommand uses it to hand back the item the dialog
        /// opened with.
        /// </summary>
        private string _buttonId = string.Empty;
        /// <summary>
        /// Master list of boxes in ribbon-item order, filled once by GetRevitCommands from the
        /// constructor, so checked state is kept while the shown list changes.
        /// </summary>
        private List<CheckBox> _allRevitCommands = new List<CheckBox>();
        private List<CheckBox> _revitCommandSource = new List<CheckBox>();

        /// <summary>
        /// List bound to the view. Until a filter runs it is the same list object as
        /// _allRevitCommands, not a copy.
        /// </summary>
        public List<CheckBox> RevitCommandSource
        {
            get => _revitCommandSource;
            set
            {
                _revitCommandSource = value;
                RaisePropertyChanged("RevitCommandSource");
            }
        }

        private bool _isCheckedOnly;

        public bool IsCheckedOnly
        {
            get => _isCheckedOnly;
            set
            {
                _isCheckedOnly = value;
                RaisePropertyChanged("IsCheckedOnly");
                // Turning the switch on passes an empty filter so every checked box passes;
                // turning it off reapplies the current FilterText, which may be null, to the full
                // list.
                if (value)
                {
                    RevitCommandSource = GetFilteredRevitCommand(
                        _allRevitCommands.Where(it => it.IsChecked.GetValueOrDefault()).ToList(), string.Empty);
                }
                else
                {
                    RevitCommandSource = GetFilteredRevitCommand(_allRevitCommands, FilterText);
                }
            }
        }

        private string _filterText;

        public string FilterText
        {
            get => _filterText;
            set
            {
                _filterText = value;
                RaisePropertyChanged("FilterText");
                // While "checked only" is on the text is ignored, so typing keeps the checked-only
                // view. Otherwise a null or empty filter shows the full list itself rather than a
                // filtered copy.
                if (IsCheckedOnly)
                {
                    return;
                }
                if (value != null && value.Length > 0)
                {
                    RevitCommandSource = GetFilteredRevitCommand(_allRevitCommands, value);
                }
                else
                {
                    RevitCommandSource = _allRevitCommands;
                }
            }
        }

        public DelegateCommand SaveCommand { get; }
        public DelegateCommand CancelCommand { get; }

        public WrapRevitRibbonItem WrapRevitRibbonItem { get; private set; } = null;

        private List<WrapRevitRibbonItem> _allRevitRibbonItems;

        public AddRevitCommand_ViewModel(string buttonId = "", List<WrapRevitRibbonItem> allRevitRibbonItems = null)
        {
            // A null list becomes empty, so the dialog then shows no boxes.
            _allRevitRibbonItems = allRevitRibbonItems ?? new List<WrapRevitRibbonItem>();
            // The boxes must exist before CheckActiveButtonItem runs, because it searches
            // _allRevitCommands.
            RevitCommandSource = GetRevitCommands();
            _buttonId = buttonId;
            if (!string.IsNullOrEmpty(buttonId))
            {
                // Checking the match raises its Checked handler, which clears the other boxes.
                CheckActiveButtonItem(buttonId);
            }

            SaveCommand = new DelegateCommand(OnSaveCommand);
            CancelCommand = new DelegateCommand(OnCancelCommand);
        }

        /// <summary>
        /// Checks only the first box whose ButtonID equals the id; if none match, nothing is
        /// checked.
        /// </summary>
        private void CheckActiveButtonItem(string buttonId)
        {
            foreach (var child in _allRevitCommands)
            {
                var wrap = child.Tag as WrapRevitRibbonItem;
                // The Tag is always set by GetRevitCommands, so the cast holds for every box in
                // _allRevitCommands.
                if (wrap.ButtonID == buttonId)
                {
                    child.IsChecked = true;
                    break;
                }
            }
        }

        private void OnCancelCommand()
        {
            // Cancel ignores the current checks and returns the item for the opening id, or null
            // if that id is empty or matches no box. Example: opened with id A, the user checks B,
            // and Cancel yields item A.
            if (_buttonId != string.Empty)
            {
                WrapRevitRibbonItem = _allRevitCommands.FirstOrDefault(it => (it.Tag as WrapRevitRibbonItem)?.ButtonID == _buttonId)?.Tag as WrapRevitRibbonItem;
            }
            OnCloseWindow();
        }

        private void OnSaveCommand()
        {
            // Save returns the item of the first checked box; with nothing checked the result is
            // null.
            WrapRevitRibbonItem = GetSelectedCheckBoxItems()?.Tag as WrapRevitRibbonItem;
            OnCloseWindow();
        }

        private List<CheckBox> GetRevitCommands()
        {
            foreach (var revitRibbonItem in _allRevitRibbonItems)
            {
                // Items with a null or empty ButtonID get no box, so they can be neither chosen
                // nor pre-selected.
                if (revitRibbonItem.ButtonID != null && revitRibbonItem.ButtonID != string.Empty)
                {
                    // An item without an ImageSource passes an empty path, and its box gets no icon.
                    CheckBox checkBox = CreateCustomCheckBox(revitRibbonItem.ButtonName, revitRibbonItem.ImageSource?.ToString() ?? string.Empty);
                    checkBox.Tag = revitRibbonItem;
                    checkBox.Style = (Style)_resourceDictionary["checkBox_common"];
                    // Only Checked is handled, so unchecking a box leaves the others as they are
                    // and zero boxes may end up checked.
                    checkBox.Checked += (sender, e) =>
                        CheckCurrentItem(sender, e);
                    _allRevitCommands.Add(checkBox);
                }
            }

            return _allRevitCommands;
        }

        private void CheckCurrentItem(object sender, RoutedEventArgs e)
        {
            if (sender is CheckBox passItem)
            {
                if (passItem.IsChecked.GetValueOrDefault())
                {
                    ResetAllCheckBoxItems(passItem);
                }
            }
        }

        private void ResetAllCheckBoxItems(CheckBox passItem)
        {
            foreach (var checkBox in _allRevitCommands)
            {
                if (checkBox != passItem)
                {
                    // Setting false raises Unchecked, not Checked, so this loop does not re-enter
                    // CheckCurrentItem.
                    checkBox.IsChecked = false;
                }
            }
        }

        private CheckBox GetSelectedCheckBoxItems()
        {
            // Walks the full list rather than the shown one, so a checked box hidden by the filter
            // is still returned.
            foreach (var checkBox in _allRevitCommands)
            {
                if (checkBox.IsChecked.GetValueOrDefault())
                {
                    return checkBox;
                }
            }
            return null;
        }

        private List<CheckBox> GetFilteredRevitCommand(List<CheckBox> allRevitCommands, string value)
        {
            var checkBoxs = new List<CheckBox>();
            // Case-insensitive substring match on the first TextBlock in the box's StackPanel;
            // boxes without one are dropped, and a null or empty value keeps every other box.
            // Example: value "wal" keeps a box named "Wall".
            foreach (var checkBox in allRevitCommands)
            {
                StackPanel stackPanel = checkBox.Content as StackPanel;
                if (stackPanel != null)
                {
                    var textBlock = stackPanel.Children.OfType<TextBlock>().FirstOrDefault();
                    if (textBlock != null)
                    {
                        if (textBlock.Text.ToUpper().Contains(value?.ToUpper() ?? string.Empty))
                        {
                            checkBoxs.Add(checkBox);
                        }
                    }
                }
            }
            // Always a new list; the input list is not changed.
            return checkBoxs;
        }

        private CheckBox CreateCustomCheckBox(string text, string imagePath)
        {
            // 创建 Image 对象
            Image image = new Image
            {
                Width = 20,
                Height = 20,
                Margin = new Thickness(5)
            };
            // An icon that cannot be loaded, such as an empty path, leaves the image empty.
            try { image.Source = new BitmapImage(new Uri(imagePath, UriKind.RelativeOrAbsolute)); }
            catch (Exception) { }

            // 创建 TextBlock 对象
            TextBlock textBlock = new TextBlock
            {
                Text = text,
                VerticalAlignment = VerticalAlignment.Center
            };

            // 创建 StackPanel 对象
            StackPanel stackPanel = new StackPanel
            {
                Orientation = Orientation.Horizontal
            };
            // The image must stay before the text; GetFilteredRevitCommand reads the first
            // TextBlock child as the name.
            stackPanel.Children.Add(image);
            stackPanel.Children.Add(textBlock);

            // 创建 CheckBox 对象
            CheckBox checkBox = new CheckBox
            {
                Content = stackPanel
            };

            return checkBox;
        }

        /// <summary>
        /// The view closes the window on this event; WrapRevitRibbonItem is already set when it
        /// fires.
        /// </summary>
        public event EventHandler CloseWindow;

        private void OnCloseWindow()
        {
            CloseWindow?.Invoke(this, EventArgs.Empty);
        }
    }
}
