/*
 * Backs a picker dialog in which at most one host ribbon command can be ticked. The constructor
 * turns each wrapped command with a non-empty id into a themed CheckBox. Each box shows an icon
 * and the name and carries the command in its Tag. The boxes are kept in _allRevitCommands, and
 * RevitCommandSource holds the subset the view shows, rebuilt whenever IsCheckedOnly changes, or
 * FilterText while that option is off. Ticking a box clears the others. Save or Cancel sets
 * WrapRevitRibbonItem as the dialog's result, then raises CloseWindow so the view can close itself.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using Prism.Mvvm;
using Prism.Commands;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

using Revit.ObleVex;
using Revit.PelbeRen.Models.RevitRibbonItems;

namespace Revit.PelbeRen.Commands.PelbeRenSettingCommand.ViewModels
{
    internal class AddRevitCommand_ViewModel : BindableBase
    {
        /// <summary>
        /// Определение ресурсов приложения
        /// </summary>
        private ResourceDictionary _resourceDictionary = new ResourceDictionary { Source = new Uri(
            GlobalDataApplication.CurrentUserProfiles.ThemeStyle == "Светлая" ? "pack://application:,,,/Revit.ObleVex;component/Styles/PelbeRenStyleLight.xaml" : "pack://application:,,,/Revit.ObleVex;component/Styles/PelbeRenStyleDark.xaml") 
        };

        /// <summary>
        /// Обертка для добавления кнопок
        /// </summary>
        public WrapRevitRibbonItem WrapRevitRibbonItem { get; private set; } = null;

        /// <summary>
        /// Идентификатор Id кнопки на основании которой можно будет определить была ли она добавлена ранее
        /// </summary>
        private string _buttonId = string.Empty;

        /// <summary>
        /// Список всех кнопок
        /// </summary>
        private List<System.Windows.Controls.CheckBox> _allRevitCommands = new List<System.Windows.Controls.CheckBox>();

        /// <summary>
        /// Свойство для фильтрации кнопок
        /// </summary>
        private List<System.Windows.Controls.CheckBox> _revitCommandSource = new List<System.Windows.Controls.CheckBox>();
        /// <summary>
        /// Each change assigns a new list, or the full list itself, and raises the notification so
        /// the bound list control refreshes. When no filter is active this is the same list
        /// instance as _allRevitCommands, not a copy.
        /// </summary>
        public List<System.Windows.Controls.CheckBox> RevitCommandSource
        { 
            get { return _revitCommandSource; }
            set { _revitCommandSource = value; RaisePropertyChanged("RevitCommandSource"); }
        }

        /// <summary>
        /// Список всех Ревит команд
        /// </summary>
        private List<WrapRevitRibbonItem> _allRevitRibbonItems;

        /// <summary>
        /// Сохранение всех кнопок
        /// </summary>
        public DelegateCommand SaveCommand { get; }

        /// <summary>
        /// Закрытие окна
        /// </summary>
        public DelegateCommand CancelCommand { get; }

        /// <summary>
        /// Только выбранные кнопки
        /// </summary>
        private bool _isCheckedOnly = false;
        public bool IsCheckedOnly
        {
            get { return this._isCheckedOnly; }
            set
            {
                this._isCheckedOnly = value;
                RaisePropertyChanged("IsCheckedOnly");
                // When switched on, only ticked boxes are shown and the text filter is ignored,
                // because the empty string matches every name. When switched off, the current
                // FilterText is reapplied to the full list; a null filter also matches everything.
                if (value)
                {
                    this.RevitCommandSource = this.GetFilteredRevitCommand(this._allRevitCommands.Where(it => it.IsChecked.GetValueOrDefault()).ToList(), string.Empty);
                }
                else
                {
                    this.RevitCommandSource = GetFilteredRevitCommand(this._allRevitCommands, this.FilterText);
                }
            }
        }

        /// <summary>
        /// Текст фильтра
        /// </summary>
        private string _filterText;
        public string FilterText
        {
            get { return this._filterText; }
            set
            {
                this._filterText = value;
                RaisePropertyChanged("FilterText");
                // While only ticked boxes are shown the text is ignored, as when that option was
                // switched on. Otherwise non-empty text filters the full list of boxes
                // case-insensitively; null or empty text shows the full list as is.
                if (this.IsCheckedOnly)
                {
                    return;
                }
                if (value != null && value.Length > 0)
                {
                    this.RevitCommandSource = GetFilteredRevitCommand(this._allRevitCommands, value);
                }
                else
                {
                    this.RevitCommandSource = this._allRevitCommands;
                }
            }
        }

        /// <summary>
        /// Order matters here. The ribbon items must be stored before GetRevitCommands builds the
        /// boxes, and the boxes must exist before CheckActiveButtonItem can tick the one matching
        /// buttonId. A null item list becomes an empty one, so the dialog then shows no commands.
        /// </summary>
        public AddRevitCommand_ViewModel(string buttonId = "", List<WrapRevitRibbonItem> allRevitRibbonItems = null)
        {
            this._allRevitRibbonItems = allRevitRibbonItems!=null?allRevitRibbonItems:new List<WrapRevitRibbonItem>();
            this.RevitCommandSource = this.GetRevitCommands();
            this._buttonId = buttonId;
            if(!string.IsNullOrEmpty(buttonId))
            {
                // Ticking here fires the Checked handler, which unchecks every other box; at
                // construction none are ticked yet.
                this.CheckActiveButtonItem(buttonId);
            }
            this.SaveCommand = new DelegateCommand(this.OnSaveCommand);
            this.CancelCommand = new DelegateCommand(this.OnCancelCommand);
        }

        /// <summary>
        /// Выделяем активную кнопку
        /// </summary>
        /// <param name="buttonId">Идентификатор кнопки определенный в Revit</param>
        private void CheckActiveButtonItem(string buttonId)
        {
            foreach (System.Windows.Controls.CheckBox item in this._allRevitCommands)
            {
                // The cast cannot fail for boxes built by GetRevitCommands, because each gets its
                // wrapped item as Tag. The loop stops at the first id match, since only one box
                // may be ticked.
                WrapRevitRibbonItem wrap = item.Tag as WrapRevitRibbonItem;
                if(wrap.ButtonID == buttonId)
                {
                    item.IsChecked = true;
                    break;
                }    
            }
        }

        /// <summary>
        /// Закрытие окна без последующего сохранения
        /// </summary>
        private void OnCancelCommand()
        {
            // Cancel discards the current ticks and returns the command that matched the id passed
            // in, or null if none matches. With no id given, WrapRevitRibbonItem keeps its current
            // value.
            if(this._buttonId != string.Empty)
            {
                this.WrapRevitRibbonItem = this._allRevitCommands.FirstOrDefault(it =>
                {
                    WrapRevitRibbonItem item = it.Tag as WrapRevitRibbonItem;
                    return item != null && item.ButtonID == _buttonId;
                })?.Tag as WrapRevitRibbonItem;
            }
            this.OnCloseWindow();
        }

        /// <summary>
        /// Перенос выбранной команды в обертку с последующим закрытием окна
        /// </summary>
        private void OnSaveCommand()
        {
            // The first ticked box in list order supplies the result; with nothing ticked,
            // WrapRevitRibbonItem becomes null.
            this.WrapRevitRibbonItem = this.GetSelectedCheckBoxItems()?.Tag as WrapRevitRibbonItem;
            this.OnCloseWindow();
        }

        /// <summary>
        /// Создаем команды Ревита, представленные в виде CheckBox
        /// </summary>
        private List<System.Windows.Controls.CheckBox> GetRevitCommands()
        {
            foreach (var item in this._allRevitRibbonItems)
            {
                // Commands with a null or empty id are skipped, so they can never be picked.
                if (item.ButtonID != null && item.ButtonID != string.Empty)
                {
                    // The image source's string form is passed as the icon path, or an empty
                    // string if there is no image, which leaves the box without an icon. A null
                    // box from a failed build is left out of the list.
                    System.Windows.Controls.CheckBox cBox = CreateCustomCheckBox(item.ButtonName, item.ImageSource?.ToString()??string.Empty);
                    if (cBox != null)
                    {
                        cBox.Tag = item;
                        cBox.Style = (Style)this._resourceDictionary["checkBox_common"];
                        // Only the Checked event is handled, so unticking a box changes nothing
                        // else.
                        cBox.Checked += (sender, e) => this.CheckCurrentItem(sender, e);
                        this._allRevitCommands.Add(cBox);
                    }
                }
            }
            // The returned list is _allRevitCommands itself, which the constructor assigns to
            // RevitCommandSource.
            return this._allRevitCommands;
        }

        /// <summary>
        /// Выбор лишить одной кнопки, остальные сбрасываем в исходное значение
        /// </summary>
        /// <param name="sender">Выбранный CheckBox</param>
        /// <param name="e">Событие</param>
        private void CheckCurrentItem(object sender, RoutedEventArgs e)
        {
            System.Windows.Controls.CheckBox cBox = sender as System.Windows.Controls.CheckBox;
            if (cBox != null)
            {
                // Only a box that has just become ticked clears the others, which keeps the
                // selection to a single command. The other boxes are set to false, which raises
                // Unchecked rather than Checked, so this handler does not run again for them.
                if (cBox.IsChecked.GetValueOrDefault())
                {
                    this.ResetAllCheckBoxItems(cBox);
                }
            }
        }

        /// <summary>
        /// Сброс всех checkbox кроме выбранной
        /// </summary>
        /// <param name="passItem">Проверенный CheckBox</param>
        private void ResetAllCheckBoxItems(System.Windows.Controls.CheckBox passItem)
        {
            foreach (System.Windows.Controls.CheckBox item in this._allRevitCommands)
            {
                // Identity comparison keeps the just-ticked box ticked, even if another box shows
                // the same name.
                if(!ReferenceEquals(item, passItem))
                {
                    item.IsChecked = false;
                }    
            }
        }

        /// <summary>
        /// Метод для получения кнопки, которую будет переносить в качестве обертки в основной скрипт
        /// </summary>
        /// <returns>Выбранный чекбокс</returns>
        private System.Windows.Controls.CheckBox GetSelectedCheckBoxItems()
        {
            foreach (System.Windows.Controls.CheckBox item in this._allRevitCommands)
            {
                if (item.IsChecked.GetValueOrDefault())
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// Назначение источника для отображения кнопок
        /// </summary>
        private List<System.Windows.Controls.CheckBox> GetFilteredRevitCommand(List<System.Windows.Controls.CheckBox> allRevitCommands, string value)
        {
            // A box matches when the first TextBlock in its StackPanel content contains the filter
            // text after both are upper-cased. For example, "wall" becomes "WALL" and matches
            // "Wall Sweep".
            List<System.Windows.Controls.CheckBox> result = new List<System.Windows.Controls.CheckBox>();
            foreach (System.Windows.Controls.CheckBox item in allRevitCommands)
            {
                if(item.Content is StackPanel st)
                {
                    TextBlock txt = st.Children.OfType<TextBlock>().FirstOrDefault();
                    // A null filter becomes the empty string, which every name contains. Boxes
                    // whose content is not a StackPanel, or has no TextBlock, are never shown.
                    if(txt != null && txt.Text.ToUpper().Contains(value?.ToUpper()??string.Empty))
                    {
                        result.Add(item); 
                    }    
                }
            }
            return result;
        }

        /// <summary>
        /// Создание CheckBox и привязка к нему обертки для последующего использования
        /// </summary>
        /// <param name="text">Наименование кнопки</param>
        /// <param name="imagePath">Путь к изображению кнопки</param>
        /// <returns></returns>
        private System.Windows.Controls.CheckBox CreateCustomCheckBox(string text, string imagePath)
        {
            try
            {
                // The icon suffix is swapped to match the theme. In the light theme
                // "door_dark.png" becomes "door_light.png", and in any other theme
                // "door_light.png" becomes "door_dark.png". Paths without either suffix are
                // unchanged.
                if(GlobalDataApplication.CurrentUserProfiles.ThemeStyle == "Светлая")
                {
                    imagePath = imagePath.Replace("_dark.png", "_light.png");
                }
                else
                {
                    imagePath = imagePath.Replace("_light.png", "_dark.png");
                }
                // An icon that cannot be loaded, such as an empty path, leaves the image empty so
                // the command is still offered. Any other exception while building the controls is
                // caught below, and null is returned so the caller skips that command.
                Image image = new Image
                {
                    Width = 20,
                    Height = 20,
                    Margin = new Thickness(5)
                };
                try { image.Source = new BitmapImage(new Uri(imagePath, UriKind.RelativeOrAbsolute)); }
                catch (Exception) { }

                // Создаем TextBlock
                TextBlock textBlock = new TextBlock
                {
                    Text = text,
                    VerticalAlignment = VerticalAlignment.Center
                };

                // Создаем StackPanel и добавляем в него Image и TextBlock
                StackPanel stackPanel = new StackPanel
                {
                    Orientation = Orientation.Horizontal
                };
                // The icon is added before the name so it appears on the left of the horizontal
                // row; the filter finds the name by type, not by position.
                stackPanel.Children.Add(image);
                stackPanel.Children.Add(textBlock);

                // Создаем CheckBox и добавляем StackPanel как его содержимое
                return new System.Windows.Controls.CheckBox
                {
                    Content = stackPanel
                };
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Закрытие окна
        /// </summary>
        public event EventHandler CloseWindow;
        private void OnCloseWindow()
        {
            // The null-conditional call keeps the commands from throwing when no view has
            // subscribed to CloseWindow.
            this.CloseWindow?.Invoke(this, EventArgs.Empty);
        }
    }
}
