/*
 * Holds the display state for fourteen numbered button slots (00–04, 10, 11, 13, 14 and 20–24) as
 * Prism bindable properties that a WPF view can bind to. Each slot has a caption, an image path, a
 * tooltip, a visibility flag and two plain string values, ButtonId and Coockie. The only logic is
 * in each PathImage setter. Assigning a path also sets that slot's IsVisibility, so a caller shows
 * a slot by setting its path and hides it with a null or empty path. Every setter raises
 * PropertyChanged on each assignment, even when the new value equals the old one.
 */
using System.Windows;

using Prism.Mvvm;

namespace Revit.PelbeRen.Commands.PelbeRenCommand
{
    /// <summary>
    /// RaisePropertyChanged comes from Prism's BindableBase. The slots are independent, so a change
    /// to one slot never raises a notification for another slot's properties.
    /// </summary>
    internal class ViewButtonProperties : BindableBase
    {
        #region Fields Button No.00
        /// <summary>
        /// These backing fields have no initializers. The strings start as null, and the Visibility
        /// field starts at the enum's default, Visible, until PathImage_00 or IsVisibility_00 is
        /// first assigned.
        /// </summary>
        private string _nameButton_00;
        private Visibility _isVisibility_00;
        private string _pathImage_00;
        private string _toolTip_00;

        /// <summary>
        /// ButtonId and Coockie have no behaviour in this class. They are only stored and
        /// announced, like the caption and the tooltip.
        /// </summary>
        private string _buttonId_00;
        private string _coockie_00;
        #endregion

        #region Fields Button No.01
        private string _nameButton_01;
        private Visibility _isVisibility_01;
        private string _pathImage_01;
        private string _toolTip_01;

        private string _buttonId_01;
        private string _coockie_01;
        #endregion

        #region Fields Button No.02
        private string _nameButton_02;
        private Visibility _isVisibility_02;
        private string _pathImage_02;
        private string _toolTip_02;

        private string _buttonId_02;
        private string _coockie_02;
        #endregion

        #region Fields Button No.03
        private string _nameButton_03;
        private Visibility _isVisibility_03;
        private string _pathImage_03;
        private string _toolTip_03;

        private string _buttonId_03;
        private string _coockie_03;
        #endregion

        #region Fields Button No.04
        private string _nameButton_04;
        private Visibility _isVisibility_04;
        private string _pathImage_04;
        private string _toolTip_04;

        private string _buttonId_04;
        private string _coockie_04;
        #endregion

        #region Fields Button No.10
        private string _nameButton_10;
        private Visibility _isVisibility_10;
        private string _pathImage_10;
        private string _toolTip_10;

        private string _buttonId_10;
        private string _coockie_10;
        #endregion

        #region Fields Button No.11
        private string _nameButton_11;
        private Visibility _isVisibility_11;
        private string _pathImage_11;
        private string _toolTip_11;

        private string _buttonId_11;
        private string _coockie_11;
        #endregion

        #region Fields Button No.13
        private string _nameButton_13;
        private Visibility _isVisibility_13;
        private string _pathImage_13;
        private string _toolTip_13;

        private string _buttonId_13;
        private string _coockie_13;
        #endregion

        #region Fields Button No.14
        private string _nameButton_14;
        private Visibility _isVisibility_14;
        private string _pathImage_14;
        private string _toolTip_14;

        private string _buttonId_14;
        private string _coockie_14;
        #endregion

        #region Fields Button No.20
        private string _nameButton_20;
        private Visibility _isVisibility_20;
        private string _pathImage_20;
        private string _toolTip_20;

        private string _buttonId_20;
        private string _coockie_20;
        #endregion

        #region Fields Button No.21
        private string _nameButton_21;
        private Visibility _isVisibility_21;
        private string _pathImage_21;
        private string _toolTip_21;

        private string _buttonId_21;
        private string _coockie_21;
        #endregion

        #region Fields Button No.22
        private string _nameButton_22;
        private Visibility _isVisibility_22;
        private string _pathImage_22;
        private string _toolTip_22;

        private string _buttonId_22;
        private string _coockie_22;
        #endregion

        #region Fields Button No.23
        private string _nameButton_23;
        private Visibility _isVisibility_23;
        private string _pathImage_23;
        private string _toolTip_23;

        private string _buttonId_23;
        private string _coockie_23;
        #endregion

        #region Fields Button No.24
        private string _nameButton_24;
        private Visibility _isVisibility_24;
        private string _pathImage_24;
        private string _toolTip_24;

        private string _buttonId_24;
        private string _coockie_24;
        #endregion

        /// <summary>
        /// The name passed to RaisePropertyChanged is a string literal that must match the property
        /// name exactly. If a property is renamed without editing its string, bindings to the new
        /// name stop receiving change notifications.
        /// </summary>
        public string NameButton_00 { get => _nameButton_00; set { _nameButton_00 = value; RaisePropertyChanged("NameButton_00"); } }
        /// <summary>
        /// This can be set directly, but the next assignment to PathImage_00 overwrites whatever
        /// was set here, because that setter always writes the visibility too.
        /// </summary>
        public Visibility IsVisibility_00 { get => _isVisibility_00; set { _isVisibility_00 = value; RaisePropertyChanged("IsVisibility_00"); } }
        /// <summary>
        /// Setting the image path also decides whether the slot is shown, so the caller does not
        /// need to touch IsVisibility_00 to keep the two in step.
        /// </summary>
        public string PathImage_00
        {
            get => _pathImage_00; set
            {
                _pathImage_00 = value;
                // The path notification is raised before the visibility is changed. Listeners
                // therefore see PathImage_00 change first and IsVisibility_00 second.
                RaisePropertyChanged("PathImage_00");
                // Only null and "" count as having no image. A whitespace-only path such as " "
                // passes this test as non-empty and makes the slot Visible.
                if (string.IsNullOrEmpty(value))
                {
                    // Hidden, unlike Collapsed, keeps the element's space in a WPF layout, so
                    // hiding a slot does not shift its neighbours.
                    IsVisibility_00 = Visibility.Hidden;
                }
                else
                {
                    IsVisibility_00 = Visibility.Visible;
                }
            }
        }
        public string ToolTip_00 { get => _toolTip_00; set { _toolTip_00 = value; RaisePropertyChanged("ToolTip_00"); } }
        /// <summary>
        /// The id is stored independently of the path. Clearing the image does not clear
        /// ButtonId_00.
        /// </summary>
        public string ButtonId_00 { get => _buttonId_00; set { _buttonId_00 = value; RaisePropertyChanged("ButtonId_00"); } }
        public string Coockie_00 { get => _coockie_00; set { _coockie_00 = value; RaisePropertyChanged("Coockie_00"); } }

        public string NameButton_01 { get => _nameButton_01; set { _nameButton_01 = value; RaisePropertyChanged("NameButton_01"); } }
        public Visibility IsVisibility_01 { get => _isVisibility_01; set { _isVisibility_01 = value; RaisePropertyChanged("IsVisibility_01"); } }
        /// <summary>
        /// Worked case: assigning "a.png" stores it, notifies PathImage_01, then sets
        /// IsVisibility_01 to Visible. Assigning null afterwards stores null, notifies, and sets
        /// Hidden.
        /// </summary>
        public string PathImage_01
        {
            get => _pathImage_01; set
            {
                _pathImage_01 = value;
                RaisePropertyChanged("PathImage_01");
                if (string.IsNullOrEmpty(value))
                {
                    IsVisibility_01 = Visibility.Hidden;
                }
                else
                {
                    IsVisibility_01 = Visibility.Visible;
                }
            }
        }
        public string ToolTip_01 { get => _toolTip_01; set { _toolTip_01 = value; RaisePropertyChanged("ToolTip_01"); } }
        public string ButtonId_01 { get => _buttonId_01; set { _buttonId_01 = value; RaisePropertyChanged("ButtonId_01"); } }
        /// <summary>
        /// A slot's Coockie value is never read or changed by any other setter in this class.
        /// </summary>
        public string Coockie_01 { get => _coockie_01; set { _coockie_01 = value; RaisePropertyChanged("Coockie_01"); } }

        public string NameButton_02 { get => _nameButton_02; set { _nameButton_02 = value; RaisePropertyChanged("NameButton_02"); } }
        public Visibility IsVisibility_02 { get => _isVisibility_02; set { _isVisibility_02 = value; RaisePropertyChanged("IsVisibility_02"); } }
        /// <summary>
        /// The last write wins between this setter and IsVisibility_02. If IsVisibility_02 is set
        /// to Hidden and a non-empty path is then assigned here, the slot becomes Visible again.
        /// </summary>
        public string PathImage_02
        {
            get => _pathImage_02; set
            {
                _pathImage_02 = value;
                RaisePropertyChanged("PathImage_02");
                if (string.IsNullOrEmpty(value))
                {
                    IsVisibility_02 = Visibility.Hidden;
                }
                else
                {
                    IsVisibility_02 = Visibility.Visible;
                }
            }
        }
        public string ToolTip_02 { get => _toolTip_02; set { _toolTip_02 = value; RaisePropertyChanged("ToolTip_02"); } }
        public string ButtonId_02 { get => _buttonId_02; set { _buttonId_02 = value; RaisePropertyChanged("ButtonId_02"); } }
        public string Coockie_02 { get => _coockie_02; set { _coockie_02 = value; RaisePropertyChanged("Coockie_02"); } }

        public string NameButton_03 { get => _nameButton_03; set { _nameButton_03 = value; RaisePropertyChanged("NameButton_03"); } }
        public Visibility IsVisibility_03 { get => _isVisibility_03; set { _isVisibility_03 = value; RaisePropertyChanged("IsVisibility_03"); } }
        public string PathImage_03
        {
            get => _pathImage_03; set
            {
                _pathImage_03 = value;
                RaisePropertyChanged("PathImage_03");
                // Each assignment raises two notifications, PathImage_03 and then IsVisibility_03,
                // even when both values are already the ones being written.
                if (string.IsNullOrEmpty(value))
                {
                    IsVisibility_03 = Visibility.Hidden;
                }
                else
                {
                    IsVisibility_03 = Visibility.Visible;
                }
            }
        }
        public string ToolTip_03 { get => _toolTip_03; set { _toolTip_03 = value; RaisePropertyChanged("ToolTip_03"); } }
        public string ButtonId_03 { get => _buttonId_03; set { _buttonId_03 = value; RaisePropertyChanged("ButtonId_03"); } }
        public string Coockie_03 { get => _coockie_03; set { _coockie_03 = value; RaisePropertyChanged("Coockie_03"); } }

        public string NameButton_04 { get => _nameButton_04; set { _nameButton_04 = value; RaisePropertyChanged("NameButton_04"); } }
        public Visibility IsVisibility_04 { get => _isVisibility_04; set { _isVisibility_04 = value; RaisePropertyChanged("IsVisibility_04"); } }
        public string PathImage_04
        {
            get => _pathImage_04; set
            {
                _pathImage_04 = value;
                RaisePropertyChanged("PathImage_04");
                // Clearing the path hides slot 04 but leaves NameButton_04, ToolTip_04,
                // ButtonId_04 and Coockie_04 untouched. They keep their old values until they are
                // set separately.
                if (string.IsNullOrEmpty(value))
                {
                    IsVisibility_04 = Visibility.Hidden;
                }
                else
                {
                    IsVisibility_04 = Visibility.Visible;
                }
            }
        }
        public string ToolTip_04 { get => _toolTip_04; set { _toolTip_04 = value; RaisePropertyChanged("ToolTip_04"); } }
        public string ButtonId_04 { get => _buttonId_04; set { _buttonId_04 = value; RaisePropertyChanged("ButtonId_04"); } }
        public string Coockie_04 { get => _coockie_04; set { _coockie_04 = value; RaisePropertyChanged("Coockie_04"); } }

        /// <summary>
        /// Slot numbers are only labels. No code here relates slot 10 to any other slot or walks
        /// the slots in numeric order.
        /// </summary>
        public string NameButton_10 { get => _nameButton_10; set { _nameButton_10 = value; RaisePropertyChanged("NameButton_10"); } }
        public Visibility IsVisibility_10 { get => _isVisibility_10; set { _isVisibility_10 = value; RaisePropertyChanged("IsVisibility_10"); } }
        /// <summary>
        /// Same pairing as the earlier slots: the path alone decides IsVisibility_10 each time it
        /// is written.
        /// </summary>
        public string PathImage_10
        {
            get => _pathImage_10; set
            {
                _pathImage_10 = value;
                RaisePropertyChanged("PathImage_10");
                if (string.IsNullOrEmpty(value))
                {
                    IsVisibility_10 = Visibility.Hidden;
                }
                else
                {
                    IsVisibility_10 = Visibility.Visible;
                }
            }
        }
        public string ToolTip_10 { get => _toolTip_10; set { _toolTip_10 = value; RaisePropertyChanged("ToolTip_10"); } }
        public string ButtonId_10 { get => _buttonId_10; set { _buttonId_10 = value; RaisePropertyChanged("ButtonId_10"); } }
        public string Coockie_10 { get => _coockie_10; set { _coockie_10 = value; RaisePropertyChanged("Coockie_10"); } }

        public string NameButton_11 { get => _nameButton_11; set { _nameButton_11 = value; RaisePropertyChanged("NameButton_11"); } }
        public Visibility IsVisibility_11 { get => _isVisibility_11; set { _isVisibility_11 = value; RaisePropertyChanged("IsVisibility_11"); } }
        public string PathImage_11
        {
            get => _pathImage_11; set
            {
                _pathImage_11 = value;
                RaisePropertyChanged("PathImage_11");
                // An empty string and null both lead to Hidden here. Code that clears slot 11 may
                // use either one.
                if (string.IsNullOrEmpty(value))
                {
                    IsVisibility_11 = Visibility.Hidden;
                }
                else
                {
                    IsVisibility_11 = Visibility.Visible;
                }
            }
        }
        public string ToolTip_11 { get => _toolTip_11; set { _toolTip_11 = value; RaisePropertyChanged("ToolTip_11"); } }
        public string ButtonId_11 { get => _buttonId_11; set { _buttonId_11 = value; RaisePropertyChanged("ButtonId_11"); } }
        public string Coockie_11 { get => _coockie_11; set { _coockie_11 = value; RaisePropertyChanged("Coockie_11"); } }

        public string NameButton_13 { get => _nameButton_13; set { _nameButton_13 = value; RaisePropertyChanged("NameButton_13"); } }
        public Visibility IsVisibility_13 { get => _isVisibility_13; set { _isVisibility_13 = value; RaisePropertyChanged("IsVisibility_13"); } }
        /// <summary>
        /// Nothing in this class renders the path, so an image path that points nowhere still sets
        /// IsVisibility_13 to Visible as long as the string is non-empty.
        /// </summary>
        public string PathImage_13
        {
            get => _pathImage_13; set
            {
                _pathImage_13 = value;
                RaisePropertyChanged("PathImage_13");
                if (string.IsNullOrEmpty(value))
                {
                    IsVisibility_13 = Visibility.Hidden;
                }
                else
                {
                    IsVisibility_13 = Visibility.Visible;
                }
            }
        }
        public string ToolTip_13 { get => _toolTip_13; set { _toolTip_13 = value; RaisePropertyChanged("ToolTip_13"); } }
        public string ButtonId_13 { get => _buttonId_13; set { _buttonId_13 = value; RaisePropertyChanged("ButtonId_13"); } }
        public string Coockie_13 { get => _coockie_13; set { _coockie_13 = value; RaisePropertyChanged("Coockie_13"); } }

        /// <summary>
        /// The caption is independent of visibility. A slot with a caption but no image path is
        /// still Hidden once its path has been set to null or "".
        /// </summary>
        public string NameButton_14 { get => _nameButton_14; set { _nameButton_14 = value; RaisePropertyChanged("NameButton_14"); } }
        public Visibility IsVisibility_14 { get => _isVisibility_14; set { _isVisibility_14 = value; RaisePropertyChanged("IsVisibility_14"); } }
        public string PathImage_14
        {
            get => _pathImage_14; set
            {
                _pathImage_14 = value;
                RaisePropertyChanged("PathImage_14");
                // The test is made on the new value, so the visibility reflects the path just
                // stored, not the previous one.
                if (string.IsNullOrEmpty(value))
                {
                    IsVisibility_14 = Visibility.Hidden;
                }
                else
                {
                    IsVisibility_14 = Visibility.Visible;
                }
            }
        }
        public string ToolTip_14 { get => _toolTip_14; set { _toolTip_14 = value; RaisePropertyChanged("ToolTip_14"); } }
        public string ButtonId_14 { get => _buttonId_14; set { _buttonId_14 = value; RaisePropertyChanged("ButtonId_14"); } }
        public string Coockie_14 { get => _coockie_14; set { _coockie_14 = value; RaisePropertyChanged("Coockie_14"); } }

        public string NameButton_20 { get => _nameButton_20; set { _nameButton_20 = value; RaisePropertyChanged("NameButton_20"); } }
        public Visibility IsVisibility_20 { get => _isVisibility_20; set { _isVisibility_20 = value; RaisePropertyChanged("IsVisibility_20"); } }
        /// <summary>
        /// Assigning the same non-empty path twice re-sends both notifications. The value does not
        /// change, but bound views are refreshed again.
        /// </summary>
        public string PathImage_20
        {
            get => _pathImage_20; set
            {
                _pathImage_20 = value;
                RaisePropertyChanged("PathImage_20");
                if (string.IsNullOrEmpty(value))
                {
                    IsVisibility_20 = Visibility.Hidden;
                }
                else
                {
                    IsVisibility_20 = Visibility.Visible;
                }
            }
        }
        public string ToolTip_20 { get => _toolTip_20; set { _toolTip_20 = value; RaisePropertyChanged("ToolTip_20"); } }
        public string ButtonId_20 { get => _buttonId_20; set { _buttonId_20 = value; RaisePropertyChanged("ButtonId_20"); } }
        public string Coockie_20 { get => _coockie_20; set { _coockie_20 = value; RaisePropertyChanged("Coockie_20"); } }

        public string NameButton_21 { get => _nameButton_21; set { _nameButton_21 = value; RaisePropertyChanged("NameButton_21"); } }
        public Visibility IsVisibility_21 { get => _isVisibility_21; set { _isVisibility_21 = value; RaisePropertyChanged("IsVisibility_21"); } }
        /// <summary>
        /// Slot 21 follows the same rule: the path decides IsVisibility_21 on every write.
        /// </summary>
        public string PathImage_21
        {
            get => _pathImage_21; set
            {
                _pathImage_21 = value;
                RaisePropertyChanged("PathImage_21");
                if (string.IsNullOrEmpty(value))
                {
                    IsVisibility_21 = Visibility.Hidden;
                }
                else
                {
                    IsVisibility_21 = Visibility.Visible;
                }
            }
        }
        public string ToolTip_21 { get => _toolTip_21; set { _toolTip_21 = value; RaisePropertyChanged("ToolTip_21"); } }
        public string ButtonId_21 { get => _buttonId_21; set { _buttonId_21 = value; RaisePropertyChanged("ButtonId_21"); } }
        public string Coockie_21 { get => _coockie_21; set { _coockie_21 = value; RaisePropertyChanged("Coockie_21"); } }

        public string NameButton_22 { get => _nameButton_22; set { _nameButton_22 = value; RaisePropertyChanged("NameButton_22"); } }
        public Visibility IsVisibility_22 { get => _isVisibility_22; set { _isVisibility_22 = value; RaisePropertyChanged("IsVisibility_22"); } }
        /// <summary>
        /// Until this setter first runs, IsVisibility_22 holds its default, Visible, even though
        /// _pathImage_22 is still null.
        /// </summary>
        public string PathImage_22
        {
            get => _pathImage_22; set
            {
                _pathImage_22 = value;
                RaisePropertyChanged("PathImage_22");
                if (string.IsNullOrEmpty(value))
                {
                    IsVisibility_22 = Visibility.Hidden;
                }
                else
                {
                    IsVisibility_22 = Visibility.Visible;
                }
            }
        }
        public string ToolTip_22 { get => _toolTip_22; set { _toolTip_22 = value; RaisePropertyChanged("ToolTip_22"); } }
        public string ButtonId_22 { get => _buttonId_22; set { _buttonId_22 = value; RaisePropertyChanged("ButtonId_22"); } }
        public string Coockie_22 { get => _coockie_22; set { _coockie_22 = value; RaisePropertyChanged("Coockie_22"); } }

        public string NameButton_23 { get => _nameButton_23; set { _nameButton_23 = value; RaisePropertyChanged("NameButton_23"); } }
        public Visibility IsVisibility_23 { get => _isVisibility_23; set { _isVisibility_23 = value; RaisePropertyChanged("IsVisibility_23"); } }
        public string PathImage_23
        {
            // Because the visibility is set through the IsVisibility_23 property and not its
            // field, the visibility notification is raised from inside this setter.
            get => _pathImage_23; set
            {
                _pathImage_23 = value;
                RaisePropertyChanged("PathImage_23");
                if (string.IsNullOrEmpty(value))
                {
                    IsVisibility_23 = Visibility.Hidden;
                }
                else
                {
                    IsVisibility_23 = Visibility.Visible;
                }
            }
        }
        public string ToolTip_23 { get => _toolTip_23; set { _toolTip_23 = value; RaisePropertyChanged("ToolTip_23"); } }
        public string ButtonId_23 { get => _buttonId_23; set { _buttonId_23 = value; RaisePropertyChanged("ButtonId_23"); } }
        public string Coockie_23 { get => _coockie_23; set { _coockie_23 = value; RaisePropertyChanged("Coockie_23"); } }

        public string NameButton_24 { get => _nameButton_24; set { _nameButton_24 = value; RaisePropertyChanged("NameButton_24"); } }
        public Visibility IsVisibility_24 { get => _isVisibility_24; set { _isVisibility_24 = value; RaisePropertyChanged("IsVisibility_24"); } }
        /// <summary>
        /// This is the last slot. Like every other slot, it changes only its own visibility when
        /// its path is written.
        /// </summary>
        public string PathImage_24
        {
            get => _pathImage_24; set
            {
                _pathImage_24 = value;
                RaisePropertyChanged("PathImage_24");
                if (string.IsNullOrEmpty(value))
                {
                    IsVisibility_24 = Visibility.Hidden;
                }
                else
                {
                    IsVisibility_24 = Visibility.Visible;
                }
            }
        }
        public string ToolTip_24 { get => _toolTip_24; set { _toolTip_24 = value; RaisePropertyChanged("ToolTip_24"); } }
        public string ButtonId_24 { get => _buttonId_24; set { _buttonId_24 = value; RaisePropertyChanged("ButtonId_24"); } }
        /// <summary>
        /// As with the other slots, ButtonId_24 and Coockie_24 are plain stored values that no
        /// other property's setter reads or changes.
        /// </summary>
        public string Coockie_24 { get => _coockie_24; set { _coockie_24 = value; RaisePropertyChanged("Coockie_24"); } }
    }
}
