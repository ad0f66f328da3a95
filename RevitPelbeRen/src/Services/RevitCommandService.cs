/*
 * Walks the Revit ribbon and collects one wrapper per button, keyed by button Id, including
 * buttons inside split buttons, fold panels and row panels at any depth. IsHasItems both tests for
 * a container and stores its children in _ribbonItemsCollection, and each caller reads that field
 * right after the test, passing it into GetIncludesItems. The first occurrence of an Id, in tab
 * and panel order, is the one kept, and the final list is sorted by cookie.
 */
using Autodesk.Windows;
using Revit.PelbeRen.Models.RevitRibbonItems;
using System.Collections.Generic;
using System.Linq;

namespace Revit.PelbeRen.Services
{
    internal class RevitCommandService
    {
        public List<WrapRevitRibbonItem> GetWrapRibbonItems()
        {

            var revitRibbons = new List<WrapRevitRibbonItem>();


            var ribbon = ComponentManager.Ribbon;

            foreach (RibbonTab tab in ribbon.Tabs)
            {
                foreach (RibbonPanel panel in tab.Panels)
                {
                    var nextRibbonItems = panel.Source.Items;

                    foreach (RibbonItem nextRibbonItem in nextRibbonItems)
                    {
                        // Containers are tested before the button check, so a container itself is
                        // never recorded, only what it holds.
                        if (IsHasItems(nextRibbonItem))
                        {
                            // The field is read straight after IsHasItems set it; the recursion
                            // receives the collection as an argument, so later overwrites of the
                            // field do not affect this loop.
                            revitRibbons.AddRange(GetIncludesItems(_ribbonItemsCollection, revitRibbons));
                            continue;
                        }

                        if (nextRibbonItem is RibbonButton)
                        {
                            if (revitRibbons.FirstOrDefault(it => it.ButtonID == nextRibbonItem.Id) is null)
                            {
                                revitRibbons.Add(new WrapRevitRibbonItem(nextRibbonItem.AutomationName, nextRibbonItem.Id, nextRibbonItem.Image, nextRibbonItem.Cookie));
                            }
                        }

                    }
                }
            }

            // Sorting happens after duplicates are removed, so order follows the cookie rather
            // than ribbon position.
            var revitsWrapRibbonsItems = revitRibbons.OrderBy(it => it.ButtonCookie).ToList();

            return revitsWrapRibbonsItems;
        }

        private List<WrapRevitRibbonItem> GetIncludesItems(RibbonItemCollection ribbonItemsCollection, List<WrapRevitRibbonItem> wrapRevitRibbons)
        {
            var resulItemsCollection = new List<WrapRevitRibbonItem>();

            foreach (RibbonItem nextRibbonItem in ribbonItemsCollection)
            {
                if (IsHasItems(nextRibbonItem))
                {
                    // The deeper level gets a copy holding this level's findings plus the outer
                    // list, so a button seen at any enclosing level is skipped there too.
                    var listAddItems = new List<WrapRevitRibbonItem>();
                    listAddItems.AddRange(resulItemsCollection);
                    listAddItems.AddRange(wrapRevitRibbons);

                    resulItemsCollection.AddRange(GetIncludesItems(_ribbonItemsCollection, listAddItems));
                    continue;
                }

                if (nextRibbonItem is RibbonButton)
                {
                    // For example, if Id X was already collected from an earlier panel, a split
                    // button holding X adds nothing for it.
                    if (wrapRevitRibbons.Concat(resulItemsCollection).FirstOrDefault(it => it.ButtonID == nextRibbonItem.Id) is null)
                    {
                        resulItemsCollection.Add(new WrapRevitRibbonItem(nextRibbonItem.AutomationName, nextRibbonItem.Id, nextRibbonItem.Image, nextRibbonItem.Cookie));
                    }
                }
            }

            return resulItemsCollection;
        }

        private RibbonItemCollection _ribbonItemsCollection = null;
        private bool IsHasItems(RibbonItem nextRibbonItem)
        {
            // Cleared first so a non-container leaves null behind rather than the previous
            // container's children.
            _ribbonItemsCollection = null;

            if (nextRibbonItem is RibbonSplitButton)
            {
                _ribbonItemsCollection = (nextRibbonItem as RibbonSplitButton).Items;
                return true;
            }

            if (nextRibbonItem is RibbonFoldPanel)
            {
                _ribbonItemsCollection = (nextRibbonItem as RibbonFoldPanel).Items;
                return true;
            }
            if (nextRibbonItem is RibbonRowPanel)
            {
                _ribbonItemsCollection = (nextRibbonItem as RibbonRowPanel).Items;
                return true;
            }


            return false;
        }
    }
}
