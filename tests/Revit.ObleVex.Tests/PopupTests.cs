/*
 * Drives the popup's view model, its grid service, the hotkey handler and the manual command, all
 * without WPF. It works through the shared GlobalDataApplication state, a UIApplication that keeps
 * every posted command, and profile and log files kept apart by the version name "PopupTests".
 * Tests that read profiles set the global version first and delete or write the profile file, so
 * each starts from a known file.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Revit.ObleVex.Commands.TabCommands.Manual;
using Revit.ObleVex.Models.HotKeyModels;
using Revit.ObleVex.Models.Paths;
using Revit.ObleVex.Models.UserProfileModels;
using Revit.ObleVex.Services;
using Revit.PelbeRen.Commands.PelbeRenCommand;
using Revit.PelbeRen.Commands.PelbeRenCommand.ViewModels;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Revit.ObleVex.Tests
{
    /// <summary>
    /// The popup window and its opening are WPF; these tests run the code behind them: the grid
    /// computed for a profile, the command a pressed cell posts, the hotkey's keys and refusals,
    /// and the manual button.
    /// </summary>
    [Collection("GlobalDataApplication")]
    public class PopupTests
    {
        /// <summary>
        /// Each tuple becomes a button whose name and command id are both the command text, with a
        /// null icon path; cells not listed get no button at all.
        /// </summary>
        private static FlowProfile NewProfile(string name, int index, params (int Row, int Col, string Command)[] buttons)
        {
            var profile = new FlowProfile(name, index);
            foreach (var button in buttons)
                profile.Buttons.Add(new FlowButton(button.Command, button.Command, null, button.Row, button.Col, ""));
            return profile;
        }

        /// <summary>
        /// Visibility lives in PresentationCore, which the tests cannot reference, so it is read by name.
        /// </summary>
        private static string Shown(object holder, params string[] properties) =>
            string.Join(" ", properties.Select(it => holder.GetType().GetProperty(it).GetValue(holder)));

        [Fact]
        public void ProfileIsLaidOutOnTheGridAndRedrawnForAnother()
        {
            // Buttons go at (0,0), (1,1), (2,0) and (1,3), plus (0,2), which holds an empty
            // command.
            var third = NewProfile("Профиль 3", 2, (0, 0, "ID_OBJECTS_WALL"), (1, 1, "ID_OBJECTS_DOOR"), (2, 0, "ID_OBJECTS_WINDOW"), (0, 2, ""), (1, 3, "ID_OBJECTS_FLOOR"));
            var buttons = new ViewButtonProperties();
            var backgrounds = new ViewBackgroundProperties();
            var marks = new ViewProfileProperties();
            var service = new ViewPropertiesService(buttons, backgrounds, marks);

            GlobalDataApplication.CurrentFlowProfile = third;
            // The global and the service both get the profile, so the grid is drawn for the
            // profile the application considers current.
            service.SetViewActiveFlowProfile(third);

            Assert.Equal(("ID_OBJECTS_WALL", "ID_OBJECTS_WALL"), (buttons.NameButton_00, buttons.ButtonId_00));
            // A null icon path gives the placeholder icon URI instead of an empty image.
            Assert.Equal("pack://application:,,,/Revit.ObleVex;component/Images/Icons/dontHaveImageSource.ico", buttons.PathImage_00);
            // Cell (0,2) has a button, but its command is empty, and it is hidden like an empty
            // cell.
            Assert.Equal("Visible Hidden Visible", Shown(buttons, "IsVisibility_00", "IsVisibility_02", "IsVisibility_13"));
            // Connectors show only between two shown buttons: 00-11 and 11-20, not 02-11, 04-13 or 13-23.
            Assert.Equal("Visible Hidden Visible Hidden Hidden", Shown(backgrounds, "BackgroundImage_00_11", "BackgroundImage_02_11", "BackgroundImage_11_20", "BackgroundImage_04_13", "BackgroundImage_13_23"));
            // The mark number is the profile index plus one: index 2 enables mark _03 and shows
            // its name there, while the active mark's background button is disabled.
            Assert.Equal((true, false, "Профиль 3"), (marks.IsEnabled_03, marks.IsEnabledBackgroundButton_03, marks.ProfileNameContent_03));

            var first = NewProfile("Профиль 1", 0, (2, 4, "ID_OBJECTS_ROOF"));
            GlobalDataApplication.CurrentFlowProfile = first;
            service.SetViewActiveFlowProfile(first);

            // Redrawing for another profile clears what the previous one filled: (0,0) loses its
            // name, its button and its connector are hidden, and only (2,4) shows.
            Assert.Null(buttons.NameButton_00);
            Assert.Equal("Hidden Visible Hidden", Shown(buttons, "IsVisibility_00", "IsVisibility_24") + " " + Shown(backgrounds, "BackgroundImage_00_11"));
            // Index 0 enables mark _01, and the third profile's mark _03 is switched off.
            Assert.Equal((true, false), (marks.IsEnabled_01, marks.IsEnabled_03));
        }

        [Fact]
        public void PressedButtonClosesThePopupAndPostsItsCommandToRevit()
        {
            GlobalDataApplication.CurrentRevitVersion = "PopupTests";
            var profiles = new UserProfiles { ThemeStyle = "Светлая", ModifierKey = "Control", HookKey = "Space" };
            profiles.FlowProfiles.Add(NewProfile("Профиль 1", 0, (0, 0, "ID_OBJECTS_WALL"), (1, 3, "ID_OBJECTS_FLOOR")));
            profiles.SelectedProfile = profiles.FlowProfiles[0];
            GlobalDataApplication.CurrentUserProfiles = profiles;
            // Both the global and the file on disk hold these profiles before the view model is
            // built.
            Assert.True(UserProfileService.WriteUserProfiles(profiles));

            // A UIApplication with no Application is enough: the test only reads the commands it
            // collects.
            var revit = new UIApplication(null);
            var viewModel = new PelbeRen_ViewModel(revit);
            var closed = false;
            viewModel.CloseWindow += (s, e) => closed = true;
            // The flag is set as if the popup were open, so the assertion below shows that
            // pressing a cell clears it.
            GlobalDataApplication.PelbeRenViewIsOpening = true;

            // Command_13 is the cell in row 1, column 3, where the profile put ID_OBJECTS_FLOOR,
            // so that single id is the one posted.
            viewModel.Command_13.Execute();

            Assert.True(closed);
            Assert.False(GlobalDataApplication.PelbeRenViewIsOpening);
            Assert.Equal("ID_OBJECTS_FLOOR", revit.PostedCommands.Single().Name);
            // The profile picker lists exactly the one saved profile.
            Assert.Equal(new[] { "Профиль 1" }, viewModel.ProfileSource);
        }

        [Fact]
        public void EmptyCellsOfTheDefaultProfileAreHiddenAndPostNothing()
        {
            GlobalDataApplication.CurrentRevitVersion = "PopupTests";
            // With no profile file for this version, the view model falls back to the default
            // profile, whose (0,0) and (2,2) cells are empty.
            File.Delete(Paths.GetUserProfilePath(GlobalDataApplication.CurrentRevitVersion));
            var revit = new UIApplication(null);

            var viewModel = new PelbeRen_ViewModel(revit);
            // Pressing an empty cell must neither throw nor post anything.
            viewModel.Command_22.Execute();

            Assert.Equal("Hidden Hidden", Shown(viewModel.ViewButtonProperties, "IsVisibility_00", "IsVisibility_22"));
            Assert.Equal("Hidden", Shown(viewModel.ViewBackgroundProperties, "BackgroundImage_11_20"));
            Assert.Empty(revit.PostedCommands);
        }

        [Fact]
        public void HotkeyKeysComeFromTheProfilesElseControlSpace()
        {
            // The action passed in does nothing; only the key handling is tested.
            var handler = new HotkeyHandler(() => { });

            Assert.True(handler.TrySetKeys(new UserProfiles { ModifierKey = "Alt", HookKey = "Q" }));
            // Names accepted by TrySetKeys become the matching Keys values: "Alt" and "Q" give
            // Keys.Alt and Keys.Q.
            Assert.Equal((Keys.Alt, Keys.Q), (handler.GetModifiersKey(), handler.GetHookKey()));

            // Not offered by InputKeys, or missing: the default comes back.
            Assert.False(handler.TrySetKeys(new UserProfiles { ModifierKey = "Alt", HookKey = "Escape" }));
            // A refused pair does not keep the earlier Alt+Q: both keys go back to Control+Space.
            Assert.Equal((Keys.Control, Keys.Space), (handler.GetModifiersKey(), handler.GetHookKey()));
            Assert.False(handler.TrySetKeys(new UserProfiles()));
            // Null profiles are refused like empty ones rather than throwing.
            Assert.False(handler.TrySetKeys(null));
            Assert.Equal((Keys.Control, Keys.Space), (handler.GetModifiersKey(), handler.GetHookKey()));
        }

        [Fact]
        public void HotkeyOpensNothingWhileLockedOrWithoutDocument()
        {
            // A UIApplication is registered, so a missing application is not what stops the
            // opening.
            RevitContext.RegisterUIApplication(new UIApplication(null));
            GlobalDataApplication.PelbeRenViewIsOpening = false;

            // Opening would build the WPF window, which throws here; returning quietly is the refusal.
            GlobalDataApplication.IsLocked = true;
            // First refusal: a document is open, but the lock is set.
            GlobalDataApplication.CountOpenedDocuments = 1;
            HotKeyAction.GetPelbeRen();

            GlobalDataApplication.IsLocked = false;
            // Second refusal: nothing is locked, but no document is open.
            GlobalDataApplication.CountOpenedDocuments = 0;
            HotKeyAction.GetPelbeRen();

            Assert.False(GlobalDataApplication.PelbeRenViewIsOpening);
        }

        [Fact]
        public void ManualThatCannotStartTheBrowserIsLoggedAndFailed()
        {
            // Mono 6.8 on Linux cannot shell-open an address (it returns before running xdg-open),
            // so the browser never starts here: the test covers the failure path and cannot see the
            // address handed over.
            GlobalDataApplication.CurrentRevitVersion = "PopupTests";
            // The log file is deleted, so the later check can only match text written by this run.
            File.Delete(Paths.GetPathLogFile(GlobalDataApplication.CurrentRevitVersion));
            string message = null;

            // The command data carries no application; the browser start is the step that fails.
            var result = new ManualCommand().Execute(new ExternalCommandData(), ref message, new ElementSet());

            Assert.Equal(Result.Failed, result);
            Assert.False(string.IsNullOrEmpty(message));
            // The message handed back through ref is found in the version's log file, so the
            // failure is logged as well as returned.
            Assert.Contains(message, File.ReadAllText(Paths.GetPathLogFile(GlobalDataApplication.CurrentRevitVersion)));
        }
    }
}
