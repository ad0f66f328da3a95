/*
 * Copies the active quick-action profile into three property holders that the panel reads.
 * SetViewActiveFlowProfile is the single entry point, and it runs in three steps. First it fills
 * the caption, icon path, command id and extra data for each fixed grid slot by row and column.
 * Then it derives connector background visibility from pairs of button visibilities. Last, it
 * marks the profile slot that matches the profile's Index. The caller supplies the three holders,
 * and this service only writes into them; it never creates or replaces them.
 */
using System;
using System.Linq;
using Revit.ObleVex;
using Revit.ObleVex.Models.UserProfileModels;

namespace Revit.PelbeRen.Commands.PelbeRenCommand
{
    /// <summary>
    /// All results go into the injected holder objects. The only state kept here is the last
    /// profile passed to SetViewActiveFlowProfile.
    /// </summary>
    internal class ViewPropertiesService
    {
        private ViewButtonProperties _viewButtonProperties;
        private ViewBackgroundProperties _viewBackgroundProperties;
        private ViewProfileProperties _viewProfileProperties;
        /// <summary>
        /// Assigned on every SetViewActiveFlowProfile call, including when the argument is null,
        /// and then handed straight to the two helpers that take a profile.
        /// </summary>
        private FlowProfile _flowProfile;

        /// <summary>
        /// The constructor stores the references it is given. Writes made later by this service
        /// land in those same objects, so whoever else holds them sees the new values.
        /// </summary>
        public ViewPropertiesService(ViewButtonProperties viewButtonProperties, ViewBackgroundProperties viewBackgroundProperties, ViewProfileProperties viewProfileProperties)
        {
            _viewButtonProperties = viewButtonProperties;
            _viewBackgroundProperties = viewBackgroundProperties;
            _viewProfileProperties = viewProfileProperties;
        }

        /// <summary>
        /// The steps run in this order so that backgrounds are computed after the button slots are
        /// filled. Profile marking does not depend on either earlier step. With a null profile, the
        /// button slots and the profile marker are left untouched, but the backgrounds are still
        /// recomputed from the current visibility values.
        /// </summary>
        internal void SetViewActiveFlowProfile(FlowProfile flowProfile)
        {
            _flowProfile = flowProfile;
            SetButtonsFlowProfile(_flowProfile);
            SetBackgroundElements();
            SetEnabledProfile(_flowProfile);
        }

        /// <summary>
        /// Each connector is shown only when both of its endpoint buttons are Visible; otherwise it
        /// is set to Hidden rather than Collapsed, and in WPF a Hidden element still reserves its
        /// layout space. Example: if IsVisibility_00 is Visible and IsVisibility_11 is Collapsed,
        /// BackgroundImage_00_11 becomes Hidden. This method reads the IsVisibility values as they
        /// stand and never sets them itself. Every one of the five pairs runs through slot 11 or
        /// slot 13.
        /// </summary>
        private void SetBackgroundElements()
        {
            _viewBackgroundProperties.BackgroundImage_00_11 = (_viewButtonProperties.IsVisibility_00 == System.Windows.Visibility.Visible && _viewButtonProperties.IsVisibility_11 == System.Windows.Visibility.Visible) ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;
            _viewBackgroundProperties.BackgroundImage_02_11 = (_viewButtonProperties.IsVisibility_02 == System.Windows.Visibility.Visible && _viewButtonProperties.IsVisibility_11 == System.Windows.Visibility.Visible) ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;
            _viewBackgroundProperties.BackgroundImage_11_20 = (_viewButtonProperties.IsVisibility_11 == System.Windows.Visibility.Visible && _viewButtonProperties.IsVisibility_20 == System.Windows.Visibility.Visible) ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;
            _viewBackgroundProperties.BackgroundImage_04_13 = (_viewButtonProperties.IsVisibility_04 == System.Windows.Visibility.Visible && _viewButtonProperties.IsVisibility_13 == System.Windows.Visibility.Visible) ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;
            _viewBackgroundProperties.BackgroundImage_13_23 = (_viewButtonProperties.IsVisibility_13 == System.Windows.Visibility.Visible && _viewButtonProperties.IsVisibility_23 == System.Windows.Visibility.Visible) ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;
        }

        /// <summary>
        /// The two digits in each property suffix are the row, then the column; for example,
        /// NameButton_13 takes the button whose IndexRow is 1 and IndexColumn is 3. FirstOrDefault
        /// returns the first match, so if two buttons claim the same cell the later one is ignored.
        /// An empty cell sets all four of its properties to null, which clears whatever an earlier
        /// profile left there. Buttons whose row or column falls outside the listed cells are never
        /// shown. Buttons must be non-null, or FirstOrDefault throws ArgumentNullException.
        /// </summary>
        private void SetButtonsFlowProfile(FlowProfile flowProfile)
        {
            // A null profile skips every assignment below, so the slots keep the values from the
            // previous profile.
            if (flowProfile != null)
            {
                // Row 0 fills all five columns, 0 through 4. Each property repeats the same search
                // over Buttons, so one cell scans the list four times.
                _viewButtonProperties.NameButton_00 = flowProfile.Buttons.FirstOrDefault(it => it.IndexRow == 0 && it.IndexColumn == 0)?.NameButton;
                _viewButtonProperties.PathImage_00 = flowProfile.Buttons.FirstOrDefault(it => it.IndexRow == 0 && it.IndexColumn == 0)?.PathToIcon;
                _viewButtonProperties.ButtonId_00 = flowProfile.Buttons.FirstOrDefault(it => it.IndexRow == 0 && it.IndexColumn == 0)?.CommandIdButton;
                _viewButtonProperties.Coockie_00 = flowProfile.Buttons.FirstOrDefault(it => it.IndexRow == 0 && it.IndexColumn == 0)?.Cookie;

                _viewButtonProperties.NameButton_01 = flowProfile.Buttons.FirstOrDefault(it => it.IndexRow == 0 && it.IndexColumn == 1)?.NameButton;
                _viewButtonProperties.PathImage_01 = flowProfile.Buttons.FirstOrDefault(it => it.IndexRow == 0 && it.IndexColumn == 1)?.PathToIcon;
                _viewButtonProperties.ButtonId_01 = flowProfile.Buttons.FirstOrDefault(it => it.IndexRow == 0 && it.IndexColumn == 1)?.CommandIdButton;
                _viewButtonProperties.Coockie_01 = flowProfile.Buttons.FirstOrDefault(it => it.IndexRow == 0 && it.IndexColumn == 1)?.Cookie;

                _viewButtonProperties.NameButton_02 = flowProfile.Buttons.FirstOrDefault(it => it.IndexRow == 0 && it.IndexColumn == 2)?.NameButton;
                _viewButtonProperties.PathImage_02 = flowProfile.Buttons.FirstOrDefault(it => it.IndexRow == 0 && it.IndexColumn == 2)?.PathToIcon;
                _viewButtonProperties.ButtonId_02 = flowProfile.Buttons.FirstOrDefault(it => it.IndexRow == 0 && it.IndexColumn == 2)?.CommandIdButton;
                _viewButtonProperties.Coockie_02 = flowProfile.Buttons.FirstOrDefault(it => it.IndexRow == 0 && it.IndexColumn == 2)?.Cookie;

                _viewButtonProperties.NameButton_03 = flowProfile.Buttons.FirstOrDefault(it => it.IndexRow == 0 && it.IndexColumn == 3)?.NameButton;
                _viewButtonProperties.PathImage_03 = flowProfile.Buttons.FirstOrDefault(it => it.IndexRow == 0 && it.IndexColumn == 3)?.PathToIcon;
                _viewButtonProperties.ButtonId_03 = flowProfile.Buttons.FirstOrDefault(it => it.IndexRow == 0 && it.IndexColumn == 3)?.CommandIdButton;
                _viewButtonProperties.Coockie_03 = flowProfile.Buttons.FirstOrDefault(it => it.IndexRow == 0 && it.IndexColumn == 3)?.Cookie;

                _viewButtonProperties.NameButton_04 = flowProfile.Buttons.FirstOrDefault(it => it.IndexRow == 0 && it.IndexColumn == 4)?.NameButton;
                _viewButtonProperties.PathImage_04 = flowProfile.Buttons.FirstOrDefault(it => it.IndexRow == 0 && it.IndexColumn == 4)?.PathToIcon;
                _viewButtonProperties.ButtonId_04 = flowProfile.Buttons.FirstOrDefault(it => it.IndexRow == 0 && it.IndexColumn == 4)?.CommandIdButton;
                _viewButtonProperties.Coockie_04 = flowProfile.Buttons.FirstOrDefault(it => it.IndexRow == 0 && it.IndexColumn == 4)?.Cookie;

                // Row 1 fills columns 0, 1, 3 and 4 only, so a button saved at row 1, column 2 has
                // no slot to land in.
                _viewButtonProperties.NameButton_10 = flowProfile.Buttons.FirstOrDefault(it => it.IndexRow == 1 && it.IndexColumn == 0)?.NameButton;
                _viewButtonProperties.PathImage_10 = flowProfile.Buttons.FirstOrDefault(it => it.IndexRow == 1 && it.IndexColumn == 0)?.PathToIcon;
                _viewButtonProperties.ButtonId_10 = flowProfile.Buttons.FirstOrDefault(it => it.IndexRow == 1 && it.IndexColumn == 0)?.CommandIdButton;
                _viewButtonProperties.Coockie_10 = flowProfile.Buttons.FirstOrDefault(it => it.IndexRow == 1 && it.IndexColumn == 0)?.Cookie;

                _viewButtonProperties.NameButton_11 = flowProfile.Buttons.FirstOrDefault(it => it.IndexRow == 1 && it.IndexColumn == 1)?.NameButton;
                _viewButtonProperties.PathImage_11 = flowProfile.Buttons.FirstOrDefault(it => it.IndexRow == 1 && it.IndexColumn == 1)?.PathToIcon;
                _viewButtonProperties.ButtonId_11 = flowProfile.Buttons.FirstOrDefault(it => it.IndexRow == 1 && it.IndexColumn == 1)?.CommandIdButton;
                _viewButtonProperties.Coockie_11 = flowProfile.Buttons.FirstOrDefault(it => it.IndexRow == 1 && it.IndexColumn == 1)?.Cookie;

                _viewButtonProperties.NameButton_13 = flowProfile.Buttons.FirstOrDefault(it => it.IndexRow == 1 && it.IndexColumn == 3)?.NameButton;
                _viewButtonProperties.PathImage_13 = flowProfile.Buttons.FirstOrDefault(it => it.IndexRow == 1 && it.IndexColumn == 3)?.PathToIcon;
                _viewButtonProperties.ButtonId_13 = flowProfile.Buttons.FirstOrDefault(it => it.IndexRow == 1 && it.IndexColumn == 3)?.CommandIdButton;
                _viewButtonProperties.Coockie_13 = flowProfile.Buttons.FirstOrDefault(it => it.IndexRow == 1 && it.IndexColumn == 3)?.Cookie;

                _viewButtonProperties.NameButton_14 = flowProfile.Buttons.FirstOrDefault(it => it.IndexRow == 1 && it.IndexColumn == 4)?.NameButton;
                _viewButtonProperties.PathImage_14 = flowProfile.Buttons.FirstOrDefault(it => it.IndexRow == 1 && it.IndexColumn == 4)?.PathToIcon;
                _viewButtonProperties.ButtonId_14 = flowProfile.Buttons.FirstOrDefault(it => it.IndexRow == 1 && it.IndexColumn == 4)?.CommandIdButton;
                _viewButtonProperties.Coockie_14 = flowProfile.Buttons.FirstOrDefault(it => it.IndexRow == 1 && it.IndexColumn == 4)?.Cookie;

                // Row 2 again fills all five columns, 0 through 4, using the same lookup pattern
                // as the rows above.
                _viewButtonProperties.NameButton_20 = flowProfile.Buttons.FirstOrDefault(it => it.IndexRow == 2 && it.IndexColumn == 0)?.NameButton;
                _viewButtonProperties.PathImage_20 = flowProfile.Buttons.FirstOrDefault(it => it.IndexRow == 2 && it.IndexColumn == 0)?.PathToIcon;
                _viewButtonProperties.ButtonId_20 = flowProfile.Buttons.FirstOrDefault(it => it.IndexRow == 2 && it.IndexColumn == 0)?.CommandIdButton;
                _viewButtonProperties.Coockie_20 = flowProfile.Buttons.FirstOrDefault(it => it.IndexRow == 2 && it.IndexColumn == 0)?.Cookie;

                _viewButtonProperties.NameButton_21 = flowProfile.Buttons.FirstOrDefault(it => it.IndexRow == 2 && it.IndexColumn == 1)?.NameButton;
                _viewButtonProperties.PathImage_21 = flowProfile.Buttons.FirstOrDefault(it => it.IndexRow == 2 && it.IndexColumn == 1)?.PathToIcon;
                _viewButtonProperties.ButtonId_21 = flowProfile.Buttons.FirstOrDefault(it => it.IndexRow == 2 && it.IndexColumn == 1)?.CommandIdButton;
                _viewButtonProperties.Coockie_21 = flowProfile.Buttons.FirstOrDefault(it => it.IndexRow == 2 && it.IndexColumn == 1)?.Cookie;

                _viewButtonProperties.NameButton_22 = flowProfile.Buttons.FirstOrDefault(it => it.IndexRow == 2 && it.IndexColumn == 2)?.NameButton;
                _viewButtonProperties.PathImage_22 = flowProfile.Buttons.FirstOrDefault(it => it.IndexRow == 2 && it.IndexColumn == 2)?.PathToIcon;
                _viewButtonProperties.ButtonId_22 = flowProfile.Buttons.FirstOrDefault(it => it.IndexRow == 2 && it.IndexColumn == 2)?.CommandIdButton;
                _viewButtonProperties.Coockie_22 = flowProfile.Buttons.FirstOrDefault(it => it.IndexRow == 2 && it.IndexColumn == 2)?.Cookie;

                _viewButtonProperties.NameButton_23 = flowProfile.Buttons.FirstOrDefault(it => it.IndexRow == 2 && it.IndexColumn == 3)?.NameButton;
                _viewButtonProperties.PathImage_23 = flowProfile.Buttons.FirstOrDefault(it => it.IndexRow == 2 && it.IndexColumn == 3)?.PathToIcon;
                _viewButtonProperties.ButtonId_23 = flowProfile.Buttons.FirstOrDefault(it => it.IndexRow == 2 && it.IndexColumn == 3)?.CommandIdButton;
                _viewButtonProperties.Coockie_23 = flowProfile.Buttons.FirstOrDefault(it => it.IndexRow == 2 && it.IndexColumn == 3)?.Cookie;

                _viewButtonProperties.NameButton_24 = flowProfile.Buttons.FirstOrDefault(it => it.IndexRow == 2 && it.IndexColumn == 4)?.NameButton;
                _viewButtonProperties.PathImage_24 = flowProfile.Buttons.FirstOrDefault(it => it.IndexRow == 2 && it.IndexColumn == 4)?.PathToIcon;
                _viewButtonProperties.ButtonId_24 = flowProfile.Buttons.FirstOrDefault(it => it.IndexRow == 2 && it.IndexColumn == 4)?.CommandIdButton;
                _viewButtonProperties.Coockie_24 = flowProfile.Buttons.FirstOrDefault(it => it.IndexRow == 2 && it.IndexColumn == 4)?.Cookie;
            }
        }

        /// <summary>
        /// Index is zero-based while the slot suffixes start at 01; for example, Index 2 sets
        /// IsEnabled_03 and ProfileNameContent_03. A null profile, or an Index outside 0 to 4,
        /// matches no case, and nothing changes. This method only ever sets a flag to true, so a
        /// slot enabled by an earlier call stays enabled here.
        /// </summary>
        private void SetEnabledProfile(FlowProfile flowProfile)
        {
            switch (flowProfile?.Index)
            {
                case 0:
                    _viewProfileProperties.IsEnabled_01 = true;
                    // The caption is read from GlobalDataApplication.CurrentFlowProfile, not from
                    // the argument. That static must therefore be non-null whenever Index is
                    // between 0 and 4, or a NullReferenceException is thrown.
                    _viewProfileProperties.ProfileNameContent_01 = GlobalDataApplication.CurrentFlowProfile.Name;
                    break;
                case 1:
                    // This case and the ones below follow the same pattern: Index n enables slot
                    // n+1 and copies the current profile's name into that slot.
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
                // Index 4 is the last slot handled; profile slot 05 is the highest one this switch
                // writes to.
                case 4:
                    _viewProfileProperties.IsEnabled_05 = true;
                    _viewProfileProperties.ProfileNameContent_05 = GlobalDataApplication.CurrentFlowProfile.Name;
                    break;
            }
        }
    }
}
