/*
 * Tests the add-in's startup, watcher check, version list, profile storage and version comparison
 * against real files under the paths that Paths returns. The tests share static state in
 * GlobalDataApplication and the watcher executable on disk, so each test sets or deletes what it
 * depends on before acting.
 */
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.UI;
using Revit.ObleVex.Models.Paths;
using Revit.ObleVex.Models.RevitVersions;
using Revit.ObleVex.Services;
using System.IO;
using Xunit;

// The add-in keeps its state in statics (GlobalDataApplication), so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Revit.ObleVex.Tests
{
    public class StartupTests
    {
        /// <summary>
        /// Tests delete or create this file to control whether the manager hook finds the watcher.
        /// </summary>
        private static string WatcherAssembly => Path.Combine(Paths.GetWatcherPath(), "PelbeRenWatcher.exe");

        [Fact]
        public void StartupWithoutWatcherIsLoggedToTheHostVersionAndCancelled()
        {
            File.Delete(WatcherAssembly);
            // Clearing the current version makes startup take it from the host, so the log is read
            // from the "2023" log file.
            GlobalDataApplication.CurrentRevitVersion = null;
            var host = new UIControlledApplication(new ControlledApplication(new Autodesk.Revit.ApplicationServices.Application("2023")));

            Assert.Equal(Result.Cancelled, new Application().OnStartup(host));
            Assert.Contains("Manager hook is not available", File.ReadAllText(Paths.GetPathLogFile("2023")));
        }

        [Fact]
        public void ManagerHookLoadsTheWatcherAssemblyNamedByTheTemplate()
        {
            File.Delete(WatcherAssembly);
            Assert.False(ManagerModelHook.IsValid());

            // Copying this test assembly under the watcher's name gives IsValid a loadable
            // assembly at that path.
            File.Copy(typeof(StartupTests).Assembly.Location, WatcherAssembly);
            try
            {
                Assert.True(ManagerModelHook.IsValid());
            }
            finally
            {
                // Removed in finally so later tests start without a watcher, even if the assertion
                // fails.
                File.Delete(WatcherAssembly);
            }
        }

        [Fact]
        public void OnlyListedRevitVersionsAreSupported()
        {
            Assert.Contains("2024", ActualRevitVersions.Versions);
            Assert.DoesNotContain("2019", ActualRevitVersions.Versions);
        }

        [Fact]
        public void ProfilesAreSeededFromTheEmbeddedDefaultAndWrittenBack()
        {
            // The version is set first because the profile path depends on it; deleting the file
            // makes ReadUserProfiles seed from the embedded default.
            GlobalDataApplication.CurrentRevitVersion = "2022";
            File.Delete(Paths.GetUserProfilePath("2022"));

            var profiles = UserProfileService.ReadUserProfiles();
            Assert.Equal("Control", profiles.ModifierKey);
            Assert.Same(profiles.FlowProfiles[0], profiles.SelectedProfile);

            GlobalDataApplication.CurrentUserProfiles = profiles;
            profiles.SelectedProfile.Name = "Мой профиль";
            profiles.ThemeStyle = "Темная";
            Assert.True(UserProfileService.WriteUserProfiles(profiles));

            var reread = UserProfileService.ReadUserProfiles();
            Assert.Equal("Мой профиль", reread.SelectedProfile.Name);
            Assert.Equal("Темная", reread.ThemeStyle);
            // The button count from the seeded profile must survive the write and reread.
            Assert.Equal(14, reread.SelectedProfile.Buttons.Count);
        }

        [Fact]
        public void VersionsCompareNumericallyBeforeText()
        {
            // Parts compare as numbers, so 10 beats 9 where text order would put "1.9" first.
            Assert.True(LicensingService.CompareVersions("1.10", "1.9") > 0);
            Assert.True(LicensingService.CompareVersions("1.0.0.0", string.Empty) > 0);
        }
    }
}
