/*
 * Collects every button on the Revit ribbon into WrapRevitRibbonItem wrappers, walking each tab
 * and panel and descending into split buttons, fold panels and row panels. IsHasItems both tests a
 * container and stores its children in the shared _ribbonItemsCollection field, which the caller
 * must read right after the test, before any other IsHasItems call overwrites it. Buttons are kept
 * once per Id, with the first one found winning, and the final list is sorted by cookie.
 */
using Autodesk.Windows;
using Revit.PelbeRen.Models.RevitRibbonItems;
using System.Collections.Generic;
using System.Linq;

namespace Revit.PelbeRen.Services
{
    internal class RevitCommandService
    {
        /// <summary>
        /// Set only by IsHasItems, and null after any item that is not a container.
        /// </summary>
        private RibbonItemCollection _ribbonItemsCollection = null;
        public List<WrapRevitRibbonItem> GetWrapRibbonItems()
        {
            List<WrapRevitRibbonItem> wrapRevitRibbons = new List<WrapRevitRibbonItem>();

            RibbonControl ribbon = ComponentManager.Ribbon;
            RibbonItemCollection ribbonItemsCollection;
            foreach (RibbonTab ribbonTab in ribbon.Tabs)
            {
                foreach (RibbonPanel ribbonPanel in ribbonTab.Panels)
                {
                    ribbonItemsCollection = ribbonPanel.Source.Items;
                    foreach (var nextRibbonItem in ribbonItemsCollection)
                    {
                        if (IsHasItems(nextRibbonItem))
                        {
                            // The nested items are checked against the list so far, so a button
                            // already collected from another panel is not added again.
                            wrapRevitRibbons.AddRange(GetIncludesItems(_ribbonItemsCollection, wrapRevitRibbons));
                        }
                        else if (nextRibbonItem is RibbonButton)
                        {
                            if (wrapRevitRibbons.FirstOrDefault(it => it.ButtonID == nextRibbonItem.Id) == null)
                            {
                                wrapRevitRibbons.Add(new WrapRevitRibbonItem(nextRibbonItem.AutomationName, nextRibbonItem.Id,
                                    nextRibbonItem.Image, nextRibbonItem.Cookie));
                            }
                        }
                    }
                }
            }
            // OrderBy is stable, so buttons with equal cookies keep the order in which they were
            // found on the ribbon.
            List<WrapRevitRibbonItem> sortedList = wrapRevitRibbons.OrderBy(it => it.ButtonCookie).ToList();
            return sortedList;
        }
        private List<WrapRevitRibbonItem> GetIncludesItems(RibbonItemCollection ribbonItemsCollection,
            List<WrapRevitRibbonItem> wrapRevitRibbons)
        {
            List<WrapRevitRibbonItem> result = new List<WrapRevitRibbonItem>();
            foreach (var nextRibbonItem in ribbonItemsCollection)
            {
                if (IsHasItems(nextRibbonItem))
                {
                    List<WrapRevitRibbonItem> maybe_next_with = new List<WrapRevitRibbonItem>();
                    // The nested call must see both the outer results and this level's results,
                    // otherwise a button met at two depths would be added twice.
                    maybe_next_with.AddRange(result);
                    maybe_next_with.AddRange(wrapRevitRibbons);
                    // Passing the field works because IsHasItems has just set it; the current
                    // foreach is unaffected, since its collection arrived as a parameter.
                    result.AddRange(GetIncludesItems(_ribbonItemsCollection, maybe_next_with));
                }
                else if (nextRibbonItem is RibbonButton)
                {
                    // A split button holding A and B, with A already collected, adds only B.
                    if (wrapRevitRibbons.Concat(result).FirstOrDefault(it => it.ButtonID == nextRibbonItem.Id) == null)
                    {
                        result.Add(new WrapRevitRibbonItem(nextRibbonItem.AutomationName, nextRibbonItem.Id,
                        nextRibbonItem.Image, nextRibbonItem.Cookie));
                    }
                }
            }
            return result;
        }
        private bool IsHasItems(RibbonItem nextRibbonItem)
        {
            _ribbonItemsCollection = null;
            RibbonSplitButton _ribbonSplitButton = nextRibbonItem as RibbonSplitButton;
            if (_ribbonSplitButton != null)
            {
                _ribbonItemsCollection = _ribbonSplitButton.Items;
                return true;
            }

            RibbonFoldPanel _ribbonFoldPanel = nextRibbonItem as RibbonFoldPanel;
            if (_ribbonFoldPanel != null)
            {
                _ribbonItemsCollection = _ribbonFoldPanel.Items;
                return true;
            }
            RibbonRowPanel _ribbonRowPanel = nextRibbonItem as RibbonRowPanel;
            if (_ribbonRowPanel != null)
            {
                _ribbonItemsCollection = _ribbonRowPanel.Items;
                return true;
            }
            return false;
        }
    }
}
