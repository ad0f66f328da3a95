/*
 * Tests the settings code beneath the WPF window. It checks that profiles written through
 * UserProfileService read back with their selection, hook key and assigned button. It checks that
 * the fourteen-slot grid resolves each row and column to its own button. It also walks a ribbon
 * tree built from the AdWindows classes and placed in ComponentManager.Ribbon into the sorted,
 * de-duplicated command list the picker uses.
 */
using System;
using System.IO;
using System.Linq;
using Autodesk.Windows;
using Revit.ObleVex.Models.Paths;
using Revit.ObleVex.Models.UserProfileModels;
using Revit.ObleVex.Services;
using Xunit;

namespace Revit.ObleVex.Tests
{
    /// <summary>
    /// The settings window's view model applies a WPF theme in its constructor, so these tests run
    /// the code beneath it: the profiles it saves and reads, the button grid and the ribbon walk
    /// that fills the command picker.
    /// </summary>
    public class SettingsTests
    {
        private static FlowProfile NewProfile(string name, int index)
        {
            // The fourteen slots in the order the view model builds them; (1,2) has no slot.
            var profile = new FlowProfile(name, index);
            // There are three rows and five columns, minus the centre cell (1,2), which leaves
            // fourteen buttons in row-major order.
            for (var row = 0; row < 3; row++)
                for (var col = 0; col < 5; col++)
                    if (row != 1 || col != 2)
                        profile.Buttons.Add(new FlowButton("", "", "", row, col, ""));
            return profile;
        }

        [Fact]
        public void AddedProfileWithAssignedButtonIsSavedAndReadBack()
        {
            GlobalDataApplication.CurrentRevitVersion = "SettingsTests";
            File.Delete(Paths.GetUserProfilePath(GlobalDataApplication.CurrentRevitVersion));
            // With the file deleted, reading gives a fresh set whose only profile is "Профиль 1",
            // as the name check below shows.
            var profiles = UserProfileService.ReadUserProfiles();
            GlobalDataApplication.CurrentUserProfiles = profiles;

            // The new profile's index is the current count, 1, which places it after the default
            // profile.
            var added = NewProfile("Профиль 2", profiles.FlowProfiles.Count);
            // Slot 7 in row-major order is (1,3): row 0 fills slots 0 to 4, then row 1 gives
            // (1,0), (1,1) and, skipping the centre cell, (1,3).
            added.Buttons[7] = new FlowButton("Стена", "ID_OBJECTS_WALL", "pack://application:,,,/Wall_dark.png", 1, 3, "Architecture_Build_Wall_");
            profiles.FlowProfiles.Add(added);
            profiles.SelectedProfile = added;
            profiles.HookKey = "F2";
            Assert.True(UserProfileService.WriteUserProfiles(profiles));

            var read = UserProfileService.ReadUserProfiles();
            Assert.Equal(new[] { "Профиль 1", "Профиль 2" }, read.FlowProfiles.Select(it => it.Name));
            // The selection read back is the same object as the second list entry, not a separate
            // copy.
            Assert.Same(read.FlowProfiles[1], read.SelectedProfile);
            Assert.Equal("F2", read.HookKey);
            var wall = read.SelectedProfile.GetFlowButton(1, 3);
            // The stored cookie "Architecture_Build_Wall_" reads back as "Wall".
            Assert.Equal(("Стена", "ID_OBJECTS_WALL", "Wall"), (wall.NameButton, wall.CommandIdButton, wall.Cookie));
            // Saved under the light theme, so the icon is the light one.
            Assert.Equal("pack://application:,,,/Wall_light.png", wall.PathToIcon);
        }

        [Fact]
        public void EveryGridSlotMapsToItsButtonAndTheCentreCellToNone()
        {
            var profile = NewProfile("Профиль 1", 0);
            Assert.All(profile.Buttons, it => Assert.Same(it, profile.GetFlowButton(it.IndexRow, it.IndexColumn)));
            // The centre cell has no slot, so asking for it throws instead of returning null.
            Assert.Throws<ArgumentOutOfRangeException>(() => profile.GetFlowButton(1, 2));
        }

        [Fact]
        public void RibbonWalkCollectsNestedButtonsOnceSortedByCookie()
        {
            // AutomationName is set equal to Id, so each button carries a readable name.
            RibbonButton Button(string id, string cookie) => new RibbonButton { Id = id, AutomationName = id, Cookie = cookie };
            var rowPanel = new RibbonRowPanel();
            rowPanel.Items.Add(Button("C", "Tab_Column"));
            rowPanel.Items.Add(Button("A", "Tab_Again"));
            var splitButton = new RibbonSplitButton { Id = "Split", Cookie = "Tab_Split" };
            splitButton.Items.Add(Button("B", "Tab_Door"));
            splitButton.Items.Add(rowPanel);
            var foldPanel = new RibbonFoldPanel();
            foldPanel.Items.Add(Button("D", "Tab_Beam"));
            var panel = new RibbonPanel();
            panel.Source.Items.Add(Button("A", "Tab_Wall"));
            panel.Source.Items.Add(splitButton);
            // This is a plain item with no cookie; it is not a button and does not appear in the
            // result.
            panel.Source.Items.Add(new RibbonItem { Id = "Label", AutomationName = "Label" });
            panel.Source.Items.Add(foldPanel);
            var tab = new RibbonTab();
            tab.Panels.Add(panel);
            // The ribbon is a static shared by every caller, so each run puts a fresh control in
            // place before adding its tab.
            ComponentManager.Ribbon = new RibbonControl();
            ComponentManager.Ribbon.Tabs.Add(tab);

            var items = new RevitCommandService().GetWrapRibbonItems();

            // Only the buttons nested in panels and the split button are collected, not the split
            // button itself, and the result is ordered by cookie: Beam (D), Column (C), Door (B),
            // Wall (A); the second "A", with cookie Tab_Again, is dropped as a repeat of that id.
            Assert.Equal(new[] { "D", "C", "B", "A" }, items.Select(it => it.ButtonID));
            // The kept "A" is the Tab_Wall one, and its cookie comes back with the "Tab_" part
            // removed.
            Assert.Equal("Wall", items.Last().ButtonCookie);
        }
    }
}
