/*
 * Fills a screen of buttons and profile slots from one FlowProfile by writing into three shared
 * view-property objects, which are supplied at construction and never replaced.
 * SetViewActiveFlowProfile is the single entry point and runs three steps in order. First it
 * copies button data from the profile's Buttons list into fixed row/column slots. Then it derives
 * connector-image visibility from the button visibility values that the property object holds at
 * that moment. Last it enables the profile slot that matches the profile's Index.
 */
using Revit.PelbeRen.Models;
using System.Linq;
using System.Windows;

namespace Revit.PelbeRen.Commands.PelbeRenCommand
{
    internal class ViewPropertiesService
    {
        /// <summary>
        /// Target of the per-slot button data and the source of the IsVisibility_* values that
        /// SetBackgroundElements reads; this service never assigns those visibility values itself.
        /// </summary>
        private ViewButtonProperties _viewButtonProperties;
        /// <summary>
        /// Holds only the five connector-image visibilities, each written by SetBackgroundElements.
        /// </summary>
        private ViewBackgroundProperties _viewBackgroundProperties;
        /// <summary>
        /// Holds the enabled flag and display name of profile slots 01 to 05, written by
        /// SetEnabledProfile.
        /// </summary>
        private ViewProfileProperties _viewProfileProperties;
        /// <summary>
        /// Remembers the last profile passed to SetViewActiveFlowProfile, which may be null; no
        /// other method in this class reads it.
        /// </summary>
        private FlowProfile _flowProfile;
        /// <summary>
        /// The constructor only keeps the three objects it is given and makes no copies, so every
        /// write in this class lands directly on the caller's instances.
        /// </summary>
        public ViewPropertiesService(
            ViewButtonProperties viewButtonProperties,
            ViewBackgroundProperties viewBackgroundProperties,
            ViewProfileProperties viewProfileProperties)
        {
            _viewButtonProperties = viewButtonProperties;
            _viewBackgroundProperties = viewBackgroundProperties;
            _viewProfileProperties = viewProfileProperties;
        }

        /// <summary>
        /// Step order matters. The button slots are filled before the background visibilities are
        /// derived, and the profile slot is set last. A null profile leaves every button slot and
        /// profile slot untouched, but the background step still runs and recomputes the connector
        /// images from the current visibilities.
        /// </summary>
        internal void SetViewActiveFlowProfile(FlowProfile flowProfile)
        {
            _flowProfile = flowProfile;
            SetButtonsFlowProfile(_flowProfile);
            SetBackgroundElements();
            SetEnabledProfile(_flowProfile);
        }

        /// <summary>
        /// Each connector image links two grid positions. It becomes Visible only when both of
        /// those buttons are Visible, and Hidden otherwise, so it keeps its layout space. For
        /// example, if IsVisibility_00 is Visible and IsVisibility_11 is Collapsed,
        /// BackgroundImage_00_11 becomes Hidden.
        /// </summary>
        private void SetBackgroundElements()
        {
            _viewBackgroundProperties.BackgroundImage_00_11 = _viewButtonProperties.IsVisibility_00 == Visibility.Visible && _viewButtonProperties.IsVisibility_11 == Visibility.Visible ? Visibility.Visible :
                Visibility.Hidden;
            _viewBackgroundProperties.BackgroundImage_02_11 = _viewButtonProperties.IsVisibility_02 == Visibility.Visible && _viewButtonProperties.IsVisibility_11 == Visibility.Visible ? Visibility.Visible :
                Visibility.Hidden;
            // Position 11 takes part in three links (00_11, 02_11 and 11_20), so hiding button 11
            // hides all three images at once.
            _viewBackgroundProperties.BackgroundImage_11_20 = _viewButtonProperties.IsVisibility_11 == Visibility.Visible && _viewButtonProperties.IsVisibility_20 == Visibility.Visible ? Visibility.Visible :
                Visibility.Hidden;
            // Positions 04, 13 and 23 form a separate chain from the 00/02/11/20 group.
            _viewBackgroundProperties.BackgroundImage_04_13 = _viewButtonProperties.IsVisibility_04 == Visibility.Visible && _viewButtonProperties.IsVisibility_13 == Visibility.Visible ? Visibility.Visible :
                Visibility.Hidden;
            _viewBackgroundProperties.BackgroundImage_13_23 = _viewButtonProperties.IsVisibility_13 == Visibility.Visible && _viewButtonProperties.IsVisibility_23 == Visibility.Visible ? Visibility.Visible :
                Visibility.Hidden;
        }

        /// <summary>
        /// Maps each grid position, written as row then column, to the first Buttons entry whose
        /// IndexRow and IndexColumn match. If an entry has the same coordinates as an earlier one,
        /// only the earlier entry is used. Fourteen positions are filled: row 0 and row 2 use
        /// columns 0 to 4, and row 1 uses columns 0, 1, 3 and 4. Position 1_2 is never assigned
        /// here.
        /// </summary>
        private void SetButtonsFlowProfile(FlowProfile flowProfile)
        {
            // With a null profile the whole method is skipped, so the slots keep whatever values
            // an earlier profile wrote.
            if (flowProfile != null)
            {
                //  0_0
                _viewButtonProperties.NameButton_00 = flowProfile.Buttons.FirstOrDefault(it => it.IndexRow == 0 && it.IndexColumn == 0)?.NameButton;
                // When no button matches a position, the ?. operator yields null, so that slot's
                // name, icon path, command id and cookie are all set to null rather than kept from
                // a previous profile.
                _viewButtonProperties.PathImage_00 = flowProfile.Buttons.FirstOrDefault(it => it.IndexRow == 0 && it.IndexColumn == 0)?.PathToIcon;
                // The same coordinate lookup is repeated for each of the four properties in the
                // slot, so all four always come from the same matching entry.
                _viewButtonProperties.ButtonId_00 = flowProfile.Buttons.FirstOrDefault(it => it.IndexRow == 0 && it.IndexColumn == 0)?.CommandIdButton;
                _viewButtonProperties.Coockie_00 = flowProfile.Buttons.FirstOrDefault(it => it.IndexRow == 0 && it.IndexColumn == 0)?.Cookie;

                //  0_1
                _viewButtonProperties.NameButton_01 = flowProfile.Buttons.FirstOrDefault(it => it.IndexRow == 0 && it.IndexColumn == 1)?.NameButton;
                _viewButtonProperties.PathImage_01 = flowProfile.Buttons.FirstOrDefault(it => it.IndexRow == 0 && it.IndexColumn == 1)?.PathToIcon;
                _viewButtonProperties.ButtonId_01 = flowProfile.Buttons.FirstOrDefault(it => it.IndexRow == 0 && it.IndexColumn == 1)?.CommandIdButton;
                _viewButtonProperties.Coockie_01 = flowProfile.Buttons.FirstOrDefault(it => it.IndexRow == 0 && it.IndexColumn == 1)?.Cookie;

                //  0_2
                _viewButtonProperties.NameButton_02 = flowProfile.Buttons.FirstOrDefault(it => it.IndexRow == 0 && it.IndexColumn == 2)?.NameButton;
                _viewButtonProperties.PathImage_02 = flowProfile.Buttons.FirstOrDefault(it => it.IndexRow == 0 && it.IndexColumn == 2)?.PathToIcon;
                _viewButtonProperties.ButtonId_02 = flowProfile.Buttons.FirstOrDefault(it => it.IndexRow == 0 && it.IndexColumn == 2)?.CommandIdButton;
                _viewButtonProperties.Coockie_02 = flowProfile.Buttons.FirstOrDefault(it => it.IndexRow == 0 && it.IndexColumn == 2)?.Cookie;

                //  0_3
                _viewButtonProperties.NameButton_03 = flowProfile.Buttons.FirstOrDefault(it => it.IndexRow == 0 && it.IndexColumn == 3)?.NameButton;
                _viewButtonProperties.PathImage_03 = flowProfile.Buttons.FirstOrDefault(it => it.IndexRow == 0 && it.IndexColumn == 3)?.PathToIcon;
                _viewButtonProperties.ButtonId_03 = flowProfile.Buttons.FirstOrDefault(it => it.IndexRow == 0 && it.IndexColumn == 3)?.CommandIdButton;
                _viewButtonProperties.Coockie_03 = flowProfile.Buttons.FirstOrDefault(it => it.IndexRow == 0 && it.IndexColumn == 3)?.Cookie;

                //  0_4
                _viewButtonProperties.NameButton_04 = flowProfile.Buttons.FirstOrDefault(it => it.IndexRow == 0 && it.IndexColumn == 4)?.NameButton;
                _viewButtonProperties.PathImage_04 = flowProfile.Buttons.FirstOrDefault(it => it.IndexRow == 0 && it.IndexColumn == 4)?.PathToIcon;
                _viewButtonProperties.ButtonId_04 = flowProfile.Buttons.FirstOrDefault(it => it.IndexRow == 0 && it.IndexColumn == 4)?.CommandIdButton;
                _viewButtonProperties.Coockie_04 = flowProfile.Buttons.FirstOrDefault(it => it.IndexRow == 0 && it.IndexColumn == 4)?.Cookie;


                //  1_0
                _viewButtonProperties.NameButton_10 = flowProfile.Buttons.FirstOrDefault(it => it.IndexRow == 1 && it.IndexColumn == 0)?.NameButton;
                _viewButtonProperties.PathImage_10 = flowProfile.Buttons.FirstOrDefault(it => it.IndexRow == 1 && it.IndexColumn == 0)?.PathToIcon;
                _viewButtonProperties.ButtonId_10 = flowProfile.Buttons.FirstOrDefault(it => it.IndexRow == 1 && it.IndexColumn == 0)?.CommandIdButton;
                _viewButtonProperties.Coockie_10 = flowProfile.Buttons.FirstOrDefault(it => it.IndexRow == 1 && it.IndexColumn == 0)?.Cookie;

                //  1_1
                _viewButtonProperties.NameButton_11 = flowProfile.Buttons.FirstOrDefault(it => it.IndexRow == 1 && it.IndexColumn == 1)?.NameButton;
                _viewButtonProperties.PathImage_11 = flowProfile.Buttons.FirstOrDefault(it => it.IndexRow == 1 && it.IndexColumn == 1)?.PathToIcon;
                _viewButtonProperties.ButtonId_11 = flowProfile.Buttons.FirstOrDefault(it => it.IndexRow == 1 && it.IndexColumn == 1)?.CommandIdButton;
                _viewButtonProperties.Coockie_11 = flowProfile.Buttons.FirstOrDefault(it => it.IndexRow == 1 && it.IndexColumn == 1)?.Cookie;


                //  1_3
                _viewButtonProperties.NameButton_13 = flowProfile.Buttons.FirstOrDefault(it => it.IndexRow == 1 && it.IndexColumn == 3)?.NameButton;
                _viewButtonProperties.PathImage_13 = flowProfile.Buttons.FirstOrDefault(it => it.IndexRow == 1 && it.IndexColumn == 3)?.PathToIcon;
                _viewButtonProperties.ButtonId_13 = flowProfile.Buttons.FirstOrDefault(it => it.IndexRow == 1 && it.IndexColumn == 3)?.CommandIdButton;
                _viewButtonProperties.Coockie_13 = flowProfile.Buttons.FirstOrDefault(it => it.IndexRow == 1 && it.IndexColumn == 3)?.Cookie;

                //  1_4
                _viewButtonProperties.NameButton_14 = flowProfile.Buttons.FirstOrDefault(it => it.IndexRow == 1 && it.IndexColumn == 4)?.NameButton;
                _viewButtonProperties.PathImage_14 = flowProfile.Buttons.FirstOrDefault(it => it.IndexRow == 1 && it.IndexColumn == 4)?.PathToIcon;
                _viewButtonProperties.ButtonId_14 = flowProfile.Buttons.FirstOrDefault(it => it.IndexRow == 1 && it.IndexColumn == 4)?.CommandIdButton;
                _viewButtonProperties.Coockie_14 = flowProfile.Buttons.FirstOrDefault(it => it.IndexRow == 1 && it.IndexColumn == 4)?.Cookie;


                //  2_0
                _viewButtonProperties.NameButton_20 = flowProfile.Buttons.FirstOrDefault(it => it.IndexRow == 2 && it.IndexColumn == 0)?.NameButton;
                _viewButtonProperties.PathImage_20 = flowProfile.Buttons.FirstOrDefault(it => it.IndexRow == 2 && it.IndexColumn == 0)?.PathToIcon;
                _viewButtonProperties.ButtonId_20 = flowProfile.Buttons.FirstOrDefault(it => it.IndexRow == 2 && it.IndexColumn == 0)?.CommandIdButton;
                _viewButtonProperties.Coockie_20 = flowProfile.Buttons.FirstOrDefault(it => it.IndexRow == 2 && it.IndexColumn == 0)?.Cookie;

                //  2_1
                _viewButtonProperties.NameButton_21 = flowProfile.Buttons.FirstOrDefault(it => it.IndexRow == 2 && it.IndexColumn == 1)?.NameButton;
                _viewButtonProperties.PathImage_21 = flowProfile.Buttons.FirstOrDefault(it => it.IndexRow == 2 && it.IndexColumn == 1)?.PathToIcon;
                _viewButtonProperties.ButtonId_21 = flowProfile.Buttons.FirstOrDefault(it => it.IndexRow == 2 && it.IndexColumn == 1)?.CommandIdButton;
                _viewButtonProperties.Coockie_21 = flowProfile.Buttons.FirstOrDefault(it => it.IndexRow == 2 && it.IndexColumn == 1)?.Cookie;

                //  2_2
                _viewButtonProperties.NameButton_22 = flowProfile.Buttons.FirstOrDefault(it => it.IndexRow == 2 && it.IndexColumn == 2)?.NameButton;
                _viewButtonProperties.PathImage_22 = flowProfile.Buttons.FirstOrDefault(it => it.IndexRow == 2 && it.IndexColumn == 2)?.PathToIcon;
                _viewButtonProperties.ButtonId_22 = flowProfile.Buttons.FirstOrDefault(it => it.IndexRow == 2 && it.IndexColumn == 2)?.CommandIdButton;
                _viewButtonProperties.Coockie_22 = flowProfile.Buttons.FirstOrDefault(it => it.IndexRow == 2 && it.IndexColumn == 2)?.Cookie;

                //  2_3
                _viewButtonProperties.NameButton_23 = flowProfile.Buttons.FirstOrDefault(it => it.IndexRow == 2 && it.IndexColumn == 3)?.NameButton;
                _viewButtonProperties.PathImage_23 = flowProfile.Buttons.FirstOrDefault(it => it.IndexRow == 2 && it.IndexColumn == 3)?.PathToIcon;
                _viewButtonProperties.ButtonId_23 = flowProfile.Buttons.FirstOrDefault(it => it.IndexRow == 2 && it.IndexColumn == 3)?.CommandIdButton;
                _viewButtonProperties.Coockie_23 = flowProfile.Buttons.FirstOrDefault(it => it.IndexRow == 2 && it.IndexColumn == 3)?.Cookie;

                //  2_4
                _viewButtonProperties.NameButton_24 = flowProfile.Buttons.FirstOrDefault(it => it.IndexRow == 2 && it.IndexColumn == 4)?.NameButton;
                _viewButtonProperties.PathImage_24 = flowProfile.Buttons.FirstOrDefault(it => it.IndexRow == 2 && it.IndexColumn == 4)?.PathToIcon;
                _viewButtonProperties.ButtonId_24 = flowProfile.Buttons.FirstOrDefault(it => it.IndexRow == 2 && it.IndexColumn == 4)?.CommandIdButton;
                _viewButtonProperties.Coockie_24 = flowProfile.Buttons.FirstOrDefault(it => it.IndexRow == 2 && it.IndexColumn == 4)?.Cookie;
            }
        }

        /// <summary>
        /// Enables the profile slot for the given profile's zero-based Index, which maps to
        /// one-based slot suffixes: Index 0 goes to slot 01 and Index 4 goes to slot 05.
        /// </summary>
        private void SetEnabledProfile(FlowProfile flowProfile)
        {
            // A null profile makes the switch value null, and Index values outside 0 to 4 also
            // match no case, so in either situation no slot is touched. The method only sets flags
            // to true and never clears slots enabled by earlier calls.
            switch (flowProfile?.Index)
            {
                case 0:
                    _viewProfileProperties.IsEnabled_01 = true;
                    // The displayed name is taken from GlobalDataApplication.CurrentFlowProfile,
                    // not from the flowProfile argument. The slot is therefore chosen by the
                    // argument's Index, but its label comes from whatever profile that global
                    // holds at this moment.
                    _viewProfileProperties.ProfileNameContent_01 = GlobalDataApplication.CurrentFlowProfile.Name;
                    break;
                case 1:
                    _viewProfileProperties.IsEnabled_02 = true;
                    _viewProfileProperties.ProfileNameContent_02 = GlobalDataApplication.CurrentFlowProfile.Name;
                    break;
                case 2:
                    _viewProfileProperties.IsEnabled_03 = true;
                    _viewProfileProperties.ProfileNameContent_03 = GlobalDataApplication.CurrentFlowProfile.Name;
                    break;
                case 3:
                    _viewProfileProperties.IsEnabled_04 = true;
                    _viewProfileProperties.ProfileNameContent_04 = GlobalDataApplication.CurrentFlowProfile.Name;
                    break;
                // Index 4 is the highest handled value and fills the fifth and final profile slot.
                case 4:
                    _viewProfileProperties.IsEnabled_05 = true;
                    _viewProfileProperties.ProfileNameContent_05 = GlobalDataApplication.CurrentFlowProfile.Name;
                    break;
            }
        }
    }
}
