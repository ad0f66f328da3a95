/*
 * Walks every tab and panel of the host ribbon and collects each button once as a
 * WrapRevitRibbonItem, then returns them sorted by cookie. Buttons nested inside split buttons,
 * fold panels and row panels are included. IsHasItems and the two collectors share the
 * _ribbonItemsCollection field: IsHasItems stores a container's children there, and the caller
 * must pass them on before the next IsHasItems call overwrites the field.
 */
using Autodesk.Windows;
using Revit.PelbeRen.Models.RevitRibbonItems;
using System.Collections.Generic;
using System.Linq;

namespace Revit.ObleVex.Services
{
    internal class RevitCommandService
    {
        /// <summary>
        /// Holds the children of the last container IsHasItems recognised, or null after any item
        /// that is not a container.
        /// </summary>
        private RibbonItemCollection _ribbonItemsCollection = null;

        public List<WrapRevitRibbonItem> GetWrapRibbonItems()
        {
            var wrapRevitRibbons = new List<WrapRevitRibbonItem>();
            var revitRibbon = ComponentManager.Ribbon;

            // Обработка вкладок на панели инструментов Revit
            foreach (RibbonTab nextRibbonTab in revitRibbon.Tabs)
            {
                // Обработка панелей на вкладке Revit Ribbon
                foreach (RibbonPanel nextRibbonPanel in nextRibbonTab.Panels)
                {
                    foreach (RibbonItem nextRibbonItem in nextRibbonPanel.Source.Items)
                    {
                        // Если объект является выпадающим списком или группой кнопок, то получаем все дочерние объекты
                        if (IsHasItems(nextRibbonItem))
                        {
                            // The argument is read when the call is made, so the nested walk gets
                            // this container's children even though later IsHasItems calls reset
                            // the field. Passing the accumulated list lets it skip buttons already
                            // collected.
                            wrapRevitRibbons.AddRange(GetIncludesItems(_ribbonItemsCollection, wrapRevitRibbons));
                        }
                        else
                        {
                            // Если объект является кнопкой, то добавляем данные в список
                            if (nextRibbonItem is RibbonButton)
                            {
                                // Buttons are unique by Id, so the first one met in tab and panel
                                // order wins. Items that are neither containers nor RibbonButton,
                                // such as labels or separators, are ignored.
                                if (wrapRevitRibbons.FirstOrDefault(it => (it.ButtonID == nextRibbonItem.Id)) == null)
                                {
                                    wrapRevitRibbons.Add(new WrapRevitRibbonItem(nextRibbonItem.AutomationName, nextRibbonItem.Id, nextRibbonItem.Image, nextRibbonItem.Cookie));
                                }
                            }
                        }
                    }
                }
            }

            // Сортировка по возрастанию имени (Имени класса Cookie)
            List<WrapRevitRibbonItem> wrapRibbonItems = wrapRevitRibbons.OrderBy(it => it.ButtonCookie).ToList();

            // The list was ordered by ButtonCookie just above, so the result is in cookie order,
            // not ribbon order.
            return wrapRibbonItems;
        }

        /// <summary>
        /// Получение всех включенных элементов
        /// </summary>
        /// <param name="ribbonItemsCollection">Передаваемый ряд элементов</param>
        /// <param name="wrapRevitRibbons">Передаваемый список объектов</param>
        private List<WrapRevitRibbonItem> GetIncludesItems(RibbonItemCollection ribbonItemsCollection, List<WrapRevitRibbonItem> wrapRevitRibbons)
        {
            // Collects buttons from one container and the containers nested in it, and returns
            // only the new ones; the caller appends them to its own list.
            var wrapRevitRibbonItems = new List<WrapRevitRibbonItem>();

            // Цикл для проверки элементов в пакете
            foreach (RibbonItem nextRibbonItem in ribbonItemsCollection)
            {
                // Если объект является выпадающим списком или группой кнопок, то получаем все дочерние объекты
                if (IsHasItems(nextRibbonItem))
                {
                    // The nested call must see both the caller's list and what this level has
                    // gathered so far, so the two are merged into a temporary list used only for
                    // the duplicate check.
                    List<WrapRevitRibbonItem> tempList = new List<WrapRevitRibbonItem>();

                    tempList.AddRange(wrapRevitRibbonItems);
                    tempList.AddRange(wrapRevitRibbons);

                    wrapRevitRibbonItems.AddRange(GetIncludesItems(_ribbonItemsCollection, tempList));
                }
                else
                {
                    // Если объект является кнопкой, то добавляем данные в список
                    if (nextRibbonItem is RibbonButton)
                    {
                        // Checks the list passed in and the buttons this same call has already
                        // added, so a button met twice at this level is returned once.
                        if (wrapRevitRibbons.Concat(wrapRevitRibbonItems).FirstOrDefault(it => (it.ButtonID == nextRibbonItem.Id)) == null)
                        {
                            wrapRevitRibbonItems.Add(new(nextRibbonItem.AutomationName, nextRibbonItem.Id, nextRibbonItem.Image, nextRibbonItem.Cookie));
                        }
                    }
                }
            }

            return wrapRevitRibbonItems;
        }

        /// <summary>
        /// Описана проверка типов объектов
        /// </summary>
        /// <param name="nextRibbonItem">Элемент меню Ribbon, который необходимо проверить на наличие вложенных объектов</param>
        /// <returns>Возвращает true, если объект имеет список вложенных объектов</returns>
        private bool IsHasItems(RibbonItem nextRibbonItem)
        {
            // Reset first so that a false result always leaves the field null. The three container
            // types are tried in order, and the first match supplies its Items.
            _ribbonItemsCollection = null;

            // Выпадающий список (У данного объекта установлено свойство .IsSynchronizedWithCurrentItem = True)
            RibbonSplitButton splitButton = nextRibbonItem as RibbonSplitButton;

            if (splitButton != null)
            {
                _ribbonItemsCollection = splitButton.Items;

                return true;
            }

            // Вспомогательный объект, который является оберткой для кнопок, вентиляторов, меню, текстовых полей, спиннера, элемента управления флажком и таких элементов, как разделители или метки
            RibbonFoldPanel foldPanel = nextRibbonItem as RibbonFoldPanel;

            if (foldPanel != null)
            {
                _ribbonItemsCollection = foldPanel.Items;
                return true;
            }

            // Группировка элементов (Связь, Помещение, и т.п.)
            RibbonRowPanel rowPanel = nextRibbonItem as RibbonRowPanel;

            if (rowPanel != null)
            {
                _ribbonItemsCollection = rowPanel.Items;
                return true;
            }

            return false;
        }
    }
}
