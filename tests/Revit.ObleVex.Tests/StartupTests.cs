using Revit.ObleVex;
using Revit.ObleVex.Services;
using Xunit;

namespace Revit.ObleVex.Tests
{
    public class StartupTests
    {
        [Fact]
        public void ReadsDefaultProfiles()
        {
            GlobalDataApplication.CurrentRevitVersion = "2024";
            var profiles = UserProfileService.ReadUserProfiles();
            Assert.NotNull(profiles);
            Assert.Equal("Светлая", profiles.ThemeStyle);
        }
    }
}
