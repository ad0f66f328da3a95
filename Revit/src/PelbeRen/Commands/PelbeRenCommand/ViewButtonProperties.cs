/*
 * Stores the bindable state of fourteen palette button slots, numbered 00 to 04, 10, 11, 13, 14
 * and 20 to 24. Each slot has a label, icon path, tooltip, id, cookie and visibility. The slots
 * share no state: each property writes its own field and raises PropertyChanged under its own
 * name. The icon path is the only member with logic, because assigning it also sets that slot's
 * visibility, Hidden for a null or empty path and Visible otherwise. All other members accept any
 * value, including null, and never affect visibility.
 */
using System.Windows;

namespace Revit.PelbeRen.Commands.PelbeRenCommand
{
    /// <summary>
    /// No constructor is declared, so every string starts null and every visibility starts at
    /// Visibility.Visible, the enum's zero value, until outside code assigns it.
    /// </summary>
    internal class ViewButtonProperties : Prism.Mvvm.BindableBase
    {
        private string _nameButton_00;

        /// <summary>
        /// The string passed to RaisePropertyChanged must match the property name exactly, or
        /// bindings on NameButton_00 are never refreshed.
        /// </summary>
        public string NameButton_00
        {
            get => _nameButton_00;
            set
            {
                _nameButton_00 = value;
                RaisePropertyChanged("NameButton_00");
            }
        }

        /// <summary>
        /// This field is not initialized, so it holds Visibility.Visible, the enum default, until
        /// PathImage_00 or a direct assignment changes it.
        /// </summary>
        private Visibility _isVisibility_00;

        public Visibility IsVisibility_00
        {
            get => _isVisibility_00;
            set
            {
                _isVisibility_00 = value;
                RaisePropertyChanged("IsVisibility_00");
            }
        }


        private string _pathImage_00;

        /// <summary>
        /// Assigning the icon path also drives IsVisibility_00, so each assignment raises two
        /// notifications, first PathImage_00 and then IsVisibility_00.
        /// </summary>
        public string PathImage_00
        {
            get => _pathImage_00;
            set
            {
                _pathImage_00 = value;
                RaisePropertyChanged("PathImage_00");
                // Only null and "" hide the slot, because string.IsNullOrEmpty does not trim. For
                // example, "" gives Hidden, while a single space counts as a path and gives
                // Visible.
                if (string.IsNullOrEmpty(value))
                {
                    // The assignment goes through the property rather than the field, which is
                    // what raises IsVisibility_00's notification. Writing _isVisibility_00
                    // directly would leave the bound button showing its old state.
                    IsVisibility_00 = Visibility.Hidden;
                }
                else
                {
                    IsVisibility_00 = Visibility.Visible;
                }
            }
        }


        private string _toolTip_00;

        public string ToolTip_00
        {
            get => _toolTip_00;
            set
            {
                _toolTip_00 = value;
                RaisePropertyChanged("ToolTip_00");
            }
        }


        private string _buttonId_00;

        public string ButtonId_00
        {
            get => _buttonId_00;
            set
            {
                _buttonId_00 = value;
                RaisePropertyChanged("ButtonId_00");
            }
        }


        private string _coockie_00;

        /// <summary>
        /// The cookie is stored and notified as given; nothing in this class reads or checks it.
        /// </summary>
        public string Coockie_00
        {
            get => _coockie_00;
            set
            {
                _coockie_00 = value;
                RaisePropertyChanged("Coockie_00");
            }
        }
        //**********************
        // 01

        private string _nameButton_01;

        public string NameButton_01
        {
            get => _nameButton_01;
            set
            {
                _nameButton_01 = value;
                RaisePropertyChanged("NameButton_01");
            }
        }


        /// <summary>
        /// A direct assignment here lasts only until PathImage_01 is next set, because that setter
        /// always overwrites this value.
        /// </summary>
        private Visibility _isVisibility_01;

        public Visibility IsVisibility_01
        {
            get => _isVisibility_01;
            set
            {
                _isVisibility_01 = value;
                RaisePropertyChanged("IsVisibility_01");
            }
        }


        private string _pathImage_01;

        /// <summary>
        /// No file check is made, so any non-empty string makes slot 01 Visible, even one naming a
        /// file that does not exist.
        /// </summary>
        public string PathImage_01
        {
            get => _pathImage_01;
            set
            {
                _pathImage_01 = value;
                RaisePropertyChanged("PathImage_01");
                if (string.IsNullOrEmpty(value))
                {
                    // Hidden, unlike Collapsed, keeps the button's layout space, so neighbouring
                    // slots keep their positions when this one has no icon.
                    IsVisibility_01 = Visibility.Hidden;
                }
                else
                {
                    IsVisibility_01 = Visibility.Visible;
                }
            }
        }


        private string _toolTip_01;

        public string ToolTip_01
        {
            get => _toolTip_01;
            set
            {
                _toolTip_01 = value;
                RaisePropertyChanged("ToolTip_01");
            }
        }


        private string _buttonId_01;

        /// <summary>
        /// The id is held as a plain string with no parsing or uniqueness check, so two slots may
        /// carry the same id.
        /// </summary>
        public string ButtonId_01
        {
            get => _buttonId_01;
            set
            {
                _buttonId_01 = value;
                RaisePropertyChanged("ButtonId_01");
            }
        }


        private string _coockie_01;

        public string Coockie_01
        {
            get => _coockie_01;
            set
            {
                _coockie_01 = value;
                RaisePropertyChanged("Coockie_01");
            }
        }
        //*****************
        // 02

        private string _nameButton_02;

        public string NameButton_02
        {
            get => _nameButton_02;
            set
            {
                _nameButton_02 = value;
                RaisePropertyChanged("NameButton_02");
            }
        }


        private Visibility _isVisibility_02;

        /// <summary>
        /// Setting this does not touch PathImage_02, so a slot with a null icon path still shows if
        /// outside code sets Visible directly.
        /// </summary>
        public Visibility IsVisibility_02
        {
            get => _isVisibility_02;
            set
            {
                _isVisibility_02 = value;
                RaisePropertyChanged("IsVisibility_02");
            }
        }


        private string _pathImage_02;

        public string PathImage_02
        {
            get => _pathImage_02;
            set
            {
                _pathImage_02 = value;
                RaisePropertyChanged("PathImage_02");
                // For example, assigning "x.png" gives Visible, and assigning null afterwards
                // gives Hidden while the label, tooltip, id and cookie keep their values.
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


        private string _toolTip_02;

        /// <summary>
        /// Tooltip changes never affect visibility, so a slot with a tooltip but no icon path stays
        /// Hidden.
        /// </summary>
        public string ToolTip_02
        {
            get => _toolTip_02;
            set
            {
                _toolTip_02 = value;
                RaisePropertyChanged("ToolTip_02");
            }
        }



        private string _buttonId_02;

        public string ButtonId_02
        {
            get => _buttonId_02;
            set
            {
                _buttonId_02 = value;
                RaisePropertyChanged("ButtonId_02");
            }
        }


        private string _coockie_02;

        public string Coockie_02
        {
            get => _coockie_02;
            set
            {
                _coockie_02 = value;
                RaisePropertyChanged("Coockie_02");
            }
        }
        //***********
        // 03

        private string _nameButton_03;

        /// <summary>
        /// The setter has no equality check, so reassigning the same label still raises
        /// PropertyChanged and bound controls refresh again.
        /// </summary>
        public string NameButton_03
        {
            get => _nameButton_03;
            set
            {
                _nameButton_03 = value;
                RaisePropertyChanged("NameButton_03");
            }
        }


        private Visibility _isVisibility_03;

        public Visibility IsVisibility_03
        {
            get => _isVisibility_03;
            set
            {
                _isVisibility_03 = value;
                RaisePropertyChanged("IsVisibility_03");
            }
        }


        private string _pathImage_03;

        /// <summary>
        /// The field and its notification are set before the visibility changes. A PropertyChanged
        /// handler for PathImage_03 therefore still reads the previous IsVisibility_03.
        /// </summary>
        public string PathImage_03
        {
            get => _pathImage_03;
            set
            {
                _pathImage_03 = value;
                RaisePropertyChanged("PathImage_03");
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


        private string _toolTip_03;

        public string ToolTip_03
        {
            get => _toolTip_03;
            set
            {
                _toolTip_03 = value;
                RaisePropertyChanged("ToolTip_03");
            }
        }


        private string _buttonId_03;

        public string ButtonId_03
        {
            get => _buttonId_03;
            set
            {
                _buttonId_03 = value;
                RaisePropertyChanged("ButtonId_03");
            }
        }


        private string _coockie_03;

        /// <summary>
        /// Cookie 03 is independent of every other slot, so changing it raises only Coockie_03.
        /// </summary>
        public string Coockie_03
        {
            get => _coockie_03;
            set
            {
                _coockie_03 = value;
                RaisePropertyChanged("Coockie_03");
            }
        }

        //**************
        // 04


        private string _nameButton_04;

        public string NameButton_04
        {
            get => _nameButton_04;
            set
            {
                _nameButton_04 = value;
                RaisePropertyChanged("NameButton_04");
            }
        }


        private Visibility _isVisibility_04;

        public Visibility IsVisibility_04
        {
            get => _isVisibility_04;
            set
            {
                _isVisibility_04 = value;
                RaisePropertyChanged("IsVisibility_04");
            }
        }


        private string _pathImage_04;

        /// <summary>
        /// Reassigning the same path still raises both notifications, because neither setter
        /// compares the old and new values.
        /// </summary>
        public string PathImage_04
        {
            get => _pathImage_04;
            set
            {
                _pathImage_04 = value;
                RaisePropertyChanged("PathImage_04");
                // The branch tests the incoming value, so after the setter runs the visibility
                // matches the path just stored, whatever it was before.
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


        private string _toolTip_04;

        public string ToolTip_04
        {
            get => _toolTip_04;
            set
            {
                _toolTip_04 = value;
                RaisePropertyChanged("ToolTip_04");
            }
        }


        private string _buttonId_04;

        public string ButtonId_04
        {
            get => _buttonId_04;
            set
            {
                _buttonId_04 = value;
                RaisePropertyChanged("ButtonId_04");
            }
        }


        private string _coockie_04;

        public string Coockie_04
        {
            get => _coockie_04;
            set
            {
                _coockie_04 = value;
                RaisePropertyChanged("Coockie_04");
            }
        }

        //**************
        // 10


        private string _nameButton_10;

        /// <summary>
        /// Each numbered group is a separate set of six properties. A new slot needs all six
        /// copied, including the visibility rule in its path setter.
        /// </summary>
        public string NameButton_10
        {
            get => _nameButton_10;
            set
            {
                _nameButton_10 = value;
                RaisePropertyChanged("NameButton_10");
            }
        }


        private Visibility _isVisibility_10;

        public Visibility IsVisibility_10
        {
            get => _isVisibility_10;
            set
            {
                _isVisibility_10 = value;
                RaisePropertyChanged("IsVisibility_10");
            }
        }


        private string _pathImage_10;

        /// <summary>
        /// Trace for null: the setter stores null, raises PathImage_10, then sets IsVisibility_10
        /// to Hidden and raises IsVisibility_10.
        /// </summary>
        public string PathImage_10
        {
            get => _pathImage_10;
            set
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


        private string _toolTip_10;

        public string ToolTip_10
        {
            get => _toolTip_10;
            set
            {
                _toolTip_10 = value;
                RaisePropertyChanged("ToolTip_10");
            }
        }


        private string _buttonId_10;

        public string ButtonId_10
        {
            get => _buttonId_10;
            set
            {
                _buttonId_10 = value;
                RaisePropertyChanged("ButtonId_10");
            }
        }


        private string _coockie_10;

        /// <summary>
        /// The literal "Coockie_10" must stay spelled exactly like the property for bindings to
        /// update.
        /// </summary>
        public string Coockie_10
        {
            get => _coockie_10;
            set
            {
                _coockie_10 = value;
                RaisePropertyChanged("Coockie_10");
            }
        }
        //**************
        // 11


        private string _nameButton_11;

        public string NameButton_11
        {
            get => _nameButton_11;
            set
            {
                _nameButton_11 = value;
                RaisePropertyChanged("NameButton_11");
            }
        }


        private Visibility _isVisibility_11;

        /// <summary>
        /// Outside code can write this property. Code that hides a slot that has an icon must do so
        /// after the last PathImage_11 assignment, or the path setter makes it Visible again.
        /// </summary>
        public Visibility IsVisibility_11
        {
            get => _isVisibility_11;
            set
            {
                _isVisibility_11 = value;
                RaisePropertyChanged("IsVisibility_11");
            }
        }


        private string _pathImage_11;

        public string PathImage_11
        {
            get => _pathImage_11;
            set
            {
                _pathImage_11 = value;
                RaisePropertyChanged("PathImage_11");
                // Clearing the path to "" hides the button while its label, tooltip, id and cookie
                // stay stored.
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


        private string _toolTip_11;

        public string ToolTip_11
        {
            get => _toolTip_11;
            set
            {
                _toolTip_11 = value;
                RaisePropertyChanged("ToolTip_11");
            }
        }


        private string _buttonId_11;

        /// <summary>
        /// The id is kept apart from the label, so relabelling the button does not change what
        /// ButtonId_11 returns.
        /// </summary>
        public string ButtonId_11
        {
            get => _buttonId_11;
            set
            {
                _buttonId_11 = value;
                RaisePropertyChanged("ButtonId_11");
            }
        }


        private string _coockie_11;

        public string Coockie_11
        {
            get => _coockie_11;
            set
            {
                _coockie_11 = value;
                RaisePropertyChanged("Coockie_11");
            }
        }
        //**************
        // 13

        private string _nameButton_13;

        /// <summary>
        /// Null is accepted, and the bound control receives null until a label is assigned.
        /// </summary>
        public string NameButton_13
        {
            get => _nameButton_13;
            set
            {
                _nameButton_13 = value;
                RaisePropertyChanged("NameButton_13");
            }
        }


        private Visibility _isVisibility_13;

        public Visibility IsVisibility_13
        {
            get => _isVisibility_13;
            set
            {
                _isVisibility_13 = value;
                RaisePropertyChanged("IsVisibility_13");
            }
        }


        private string _pathImage_13;

        public string PathImage_13
        {
            get => _pathImage_13;
            set
            {
                _pathImage_13 = value;
                RaisePropertyChanged("PathImage_13");
                // For example, a path of "a.png" followed by "b.png" stays Visible both times, yet
                // IsVisibility_13 is still raised twice.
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


        private string _toolTip_13;

        public string ToolTip_13
        {
            get => _toolTip_13;
            set
            {
                _toolTip_13 = value;
                RaisePropertyChanged("ToolTip_13");
            }
        }


        private string _buttonId_13;

        public string ButtonId_13
        {
            get => _buttonId_13;
            set
            {
                _buttonId_13 = value;
                RaisePropertyChanged("ButtonId_13");
            }
        }


        private string _coockie_13;

        public string Coockie_13
        {
            get => _coockie_13;
            set
            {
                _coockie_13 = value;
                RaisePropertyChanged("Coockie_13");
            }
        }
        //**************
        // 14


        private string _nameButton_14;

        public string NameButton_14
        {
            get => _nameButton_14;
            set
            {
                _nameButton_14 = value;
                RaisePropertyChanged("NameButton_14");
            }
        }


        private Visibility _isVisibility_14;

        /// <summary>
        /// Only PathImage_14 and direct assignment change this field; the name, tooltip, id and
        /// cookie setters never do.
        /// </summary>
        public Visibility IsVisibility_14
        {
            get => _isVisibility_14;
            set
            {
                _isVisibility_14 = value;
                RaisePropertyChanged("IsVisibility_14");
            }
        }


        private string _pathImage_14;

        public string PathImage_14
        {
            get => _pathImage_14;
            set
            {
                _pathImage_14 = value;
                RaisePropertyChanged("PathImage_14");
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


        private string _toolTip_14;

        public string ToolTip_14
        {
            get => _toolTip_14;
            set
            {
                _toolTip_14 = value;
                RaisePropertyChanged("ToolTip_14");
            }
        }


        private string _buttonId_14;

        public string ButtonId_14
        {
            get => _buttonId_14;
            set
            {
                _buttonId_14 = value;
                RaisePropertyChanged("ButtonId_14");
            }
        }


        private string _coockie_14;

        /// <summary>
        /// Any string, including null or empty, is stored without validation.
        /// </summary>
        public string Coockie_14
        {
            get => _coockie_14;
            set
            {
                _coockie_14 = value;
                RaisePropertyChanged("Coockie_14");
            }
        }
        //*************
        // 20

        private string _nameButton_20;

        /// <summary>
        /// Labels, like all strings here, are stored as given, with no trimming or length limit.
        /// </summary>
        public string NameButton_20
        {
            get => _nameButton_20;
            set
            {
                _nameButton_20 = value;
                RaisePropertyChanged("NameButton_20");
            }
        }


        private Visibility _isVisibility_20;

        public Visibility IsVisibility_20
        {
            get => _isVisibility_20;
            set
            {
                _isVisibility_20 = value;
                RaisePropertyChanged("IsVisibility_20");
            }
        }


        private string _pathImage_20;

        /// <summary>
        /// The visibility follows the path on every assignment. Loading values into slot 20
        /// therefore only needs the path set to show or hide the button.
        /// </summary>
        public string PathImage_20
        {
            get => _pathImage_20;
            set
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


        private string _toolTip_20;

        public string ToolTip_20
        {
            get => _toolTip_20;
            set
            {
                _toolTip_20 = value;
                RaisePropertyChanged("ToolTip_20");
            }
        }


        private string _buttonId_20;

        public string ButtonId_20
        {
            get => _buttonId_20;
            set
            {
                _buttonId_20 = value;
                RaisePropertyChanged("ButtonId_20");
            }
        }


        private string _coockie_20;

        public string Coockie_20
        {
            get => _coockie_20;
            set
            {
                _coockie_20 = value;
                RaisePropertyChanged("Coockie_20");
            }
        }
        //*************
        // 21

        private string _nameButton_21;

        public string NameButton_21
        {
            get => _nameButton_21;
            set
            {
                _nameButton_21 = value;
                RaisePropertyChanged("NameButton_21");
            }
        }


        private Visibility _isVisibility_21;

        public Visibility IsVisibility_21
        {
            get => _isVisibility_21;
            set
            {
                _isVisibility_21 = value;
                RaisePropertyChanged("IsVisibility_21");
            }
        }


        private string _pathImage_21;

        public string PathImage_21
        {
            get => _pathImage_21;
            set
            {
                _pathImage_21 = value;
                RaisePropertyChanged("PathImage_21");
                // A whitespace-only path such as "  " passes this test as non-empty and gives
                // Visible.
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


        private string _toolTip_21;

        public string ToolTip_21
        {
            get => _toolTip_21;
            set
            {
                _toolTip_21 = value;
                RaisePropertyChanged("ToolTip_21");
            }
        }


        private string _buttonId_21;

        public string ButtonId_21
        {
            get => _buttonId_21;
            set
            {
                _buttonId_21 = value;
                RaisePropertyChanged("ButtonId_21");
            }
        }


        private string _coockie_21;

        public string Coockie_21
        {
            get => _coockie_21;
            set
            {
                _coockie_21 = value;
                RaisePropertyChanged("Coockie_21");
            }
        }

        //**************
        // 22

        private string _nameButton_22;

        public string NameButton_22
        {
            get => _nameButton_22;
            set
            {
                _nameButton_22 = value;
                RaisePropertyChanged("NameButton_22");
            }
        }


        private Visibility _isVisibility_22;

        /// <summary>
        /// The setter notifies on every assignment, so setting Visible while already Visible still
        /// refreshes the bound button.
        /// </summary>
        public Visibility IsVisibility_22
        {
            get => _isVisibility_22;
            set
            {
                _isVisibility_22 = value;
                RaisePropertyChanged("IsVisibility_22");
            }
        }


        private string _pathImage_22;

        public string PathImage_22
        {
            get => _pathImage_22;
            set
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


        private string _toolTip_22;

        public string ToolTip_22
        {
            get => _toolTip_22;
            set
            {
                _toolTip_22 = value;
                RaisePropertyChanged("ToolTip_22");
            }
        }


        private string _buttonId_22;

        public string ButtonId_22
        {
            get => _buttonId_22;
            set
            {
                _buttonId_22 = value;
                RaisePropertyChanged("ButtonId_22");
            }
        }


        private string _coockie_22;

        public string Coockie_22
        {
            get => _coockie_22;
            set
            {
                _coockie_22 = value;
                RaisePropertyChanged("Coockie_22");
            }
        }

        //**************
        // 23

        private string _nameButton_23;

        public string NameButton_23
        {
            get => _nameButton_23;
            set
            {
                _nameButton_23 = value;
                RaisePropertyChanged("NameButton_23");
            }
        }


        private Visibility _isVisibility_23;

        public Visibility IsVisibility_23
        {
            get => _isVisibility_23;
            set
            {
                _isVisibility_23 = value;
                RaisePropertyChanged("IsVisibility_23");
            }
        }


        private string _pathImage_23;

        public string PathImage_23
        {
            get => _pathImage_23;
            set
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


        private string _toolTip_23;

        /// <summary>
        /// Tooltip 23 stands alone, and its setter raises only ToolTip_23.
        /// </summary>
        public string ToolTip_23
        {
            get => _toolTip_23;
            set
            {
                _toolTip_23 = value;
                RaisePropertyChanged("ToolTip_23");
            }
        }


        private string _buttonId_23;

        public string ButtonId_23
        {
            get => _buttonId_23;
            set
            {
                _buttonId_23 = value;
                RaisePropertyChanged("ButtonId_23");
            }
        }


        private string _coockie_23;

        public string Coockie_23
        {
            get => _coockie_23;
            set
            {
                _coockie_23 = value;
                RaisePropertyChanged("Coockie_23");
            }
        }

        //**************
        // 24

        private string _nameButton_24;

        public string NameButton_24
        {
            get => _nameButton_24;
            set
            {
                _nameButton_24 = value;
                RaisePropertyChanged("NameButton_24");
            }
        }


        private Visibility _isVisibility_24;

        /// <summary>
        /// As in every slot, the starting value is Visible, the enum's zero value, until the path
        /// setter runs.
        /// </summary>
        public Visibility IsVisibility_24
        {
            get => _isVisibility_24;
            set
            {
                _isVisibility_24 = value;
                RaisePropertyChanged("IsVisibility_24");
            }
        }


        private string _pathImage_24;

        public string PathImage_24
        {
            get => _pathImage_24;
            set
            {
                _pathImage_24 = value;
                RaisePropertyChanged("PathImage_24");
                // This uses the same null-or-empty rule as every other slot. A slot copied from
                // here keeps the rule only if this branch is copied too.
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


        private string _toolTip_24;

        public string ToolTip_24
        {
            get => _toolTip_24;
            set
            {
                _toolTip_24 = value;
                RaisePropertyChanged("ToolTip_24");
            }
        }


        private string _buttonId_24;

        public string ButtonId_24
        {
            get => _buttonId_24;
            set
            {
                _buttonId_24 = value;
                RaisePropertyChanged("ButtonId_24");
            }
        }


        private string _coockie_24;

        /// <summary>
        /// Like every setter in this class except the path setters, this raises exactly one
        /// notification and changes nothing else.
        /// </summary>
        public string Coockie_24
        {
            get => _coockie_24;
            set
            {
                _coockie_24 = value;
                RaisePropertyChanged("Coockie_24");
            }
        }
    }
}
