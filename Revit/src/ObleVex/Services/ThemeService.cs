/*
 * Switches a WPF element between the light and dark style dictionaries and rewrites profile button
 * icon paths to match the current theme. Both choices depend on the theme name strings "Светлая"
 * (light) and "Темная" (dark) stored in the current user profiles.
 */
using Revit.ObleVex.Models.UserProfileModels;
using System;
using System.Linq;
using System.Windows;

namespace Revit.ObleVex.Services
{
    public static class ThemeService
    {
        private const string DarkUri = "/Revit.ObleVex;component/Styles/PelbeRenStyleDark.xaml";
        private const string LightUri = "/Revit.ObleVex;component/Styles/PelbeRenStyleLight.xaml";

        /// <summary>
        /// Suffixes swapped in icon paths: "save_dark.png" becomes "save_light.png" under the light
        /// theme.
        /// </summary>
        internal const string LightThemePrefix = "_light.png";
        internal const string DarkThemePrefix = "_dark.png";

        public static void ApplyTheme(FrameworkElement target, string themeName)
        {
            // Any name other than "Светлая", including null or an unknown value, selects the dark
            // dictionary.
            string newThemeUri = themeName == "Светлая" ? LightUri : DarkUri;
            var resources = target.Resources;

            // Удалим предыдущий словарь, если он есть
            var existing = resources.MergedDictionaries
                .FirstOrDefault(d => d.Source != null &&
                    (d.Source.OriginalString.Contains("PelbeRenStyleDark")
                    || d.Source.OriginalString.Contains("PelbeRenStyleLight")));

            // Only the first merged dictionary whose source names either theme file is removed, so
            // repeated calls swap the theme instead of stacking dictionaries.
            if (existing != null)
                resources.MergedDictionaries.Remove(existing);

            // Добавим новый
            resources.MergedDictionaries.Add(new ResourceDictionary
            {
                Source = new Uri(newThemeUri, UriKind.Relative)
            });
        }

        /// <summary>
        /// Устанавливает теему иконок профилей
        /// </summary>
        /// <param name="userProfiles">Профили настроек</param>
        internal static bool SetThemeStyleForIcons(UserProfiles userProfiles)
        {
            // Установка иконок кнопок
            string currentTheme = GlobalDataApplication.CurrentUserProfiles.ThemeStyle;

            // The theme comes from the global current profiles, not from the userProfiles
            // argument. Null buttons are skipped, and a theme other than the two known names
            // leaves paths untouched. A null PathToIcon throws; the catch then returns false, and
            // the buttons processed before it stay changed.
            try
            {
                // Проходимся по каждому из флоу-профилей
                foreach (FlowProfile nextFlowProfile in userProfiles.FlowProfiles)
                {
                    foreach (FlowButton nextFlowButton in nextFlowProfile.Buttons)
                    {
                        if (nextFlowButton != null && currentTheme == "Светлая")
                        {
                            nextFlowButton.PathToIcon = nextFlowButton.PathToIcon.Replace(DarkThemePrefix, LightThemePrefix);
                        }
                        else if (nextFlowButton != null && currentTheme == "Темная")
                        {
                            nextFlowButton.PathToIcon = nextFlowButton.PathToIcon.Replace(LightThemePrefix, DarkThemePrefix);
                        }
                    }
                }

                // Устанавливаем иконки для кнопок по умолчанию
                foreach (var nextFlowButton in GlobalDataApplication.CurrentUserProfiles.SelectedProfile.Buttons)
                {
                    // The globally selected profile's buttons get the same conversion. Where they
                    // are the same objects as in the argument, the second replace changes nothing.
                    if (nextFlowButton != null && currentTheme == "Светлая")
                    {
                        nextFlowButton.PathToIcon = nextFlowButton.PathToIcon.Replace(DarkThemePrefix, LightThemePrefix);
                    }
                    else if (nextFlowButton != null && currentTheme == "Темная")
                    {
                        nextFlowButton.PathToIcon = nextFlowButton.PathToIcon.Replace(LightThemePrefix, DarkThemePrefix);
                    }
                }

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
