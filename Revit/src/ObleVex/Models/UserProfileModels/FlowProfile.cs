using Newtonsoft.Json;
using Revit.ObleVex.Enums;
using System.Collections.Generic;
using System.Linq;

namespace Revit.ObleVex.Models.UserProfileModels
{
    internal class FlowButton
    {
        private string _nameButton;
        /// <summary>
        /// Имя кнопки
        /// </summary>
        [JsonProperty("Name")]
        public string NameButton
        {
            get => _nameButton;
            set
            {
                // Keeps the text after the last ';' and turns line breaks into spaces. For
                // example, "a;b\nc" becomes "b c".
                _nameButton = value.Split(';').LastOrDefault().Replace('\n', ' ');
            }
        }
        /// <summary>
        /// Команда запуска
        /// </summary>
        [JsonProperty("Execute")]
        public string CommandIdButton { get; set; }
        /// <summary>
        /// Индекс строки кнопки
        /// </summary>
        [JsonProperty("Row")]
        public int IndexRow { get; private set; }
        /// <summary>
        /// Индекс столбца кнопки
        /// </summary>
        [JsonProperty("Column")]
        public int IndexColumn { get; private set; }
        /// <summary>
        /// Путь к иконке
        /// </summary>
        [JsonProperty("Path")]
        public string PathToIcon { get; set; }
        /// <summary>
        /// Cookie текст, для формирования общего профиля. 
        /// </summary>
        [JsonProperty("Cookie")]
        public string Cookie { get; set; }
        public FlowButton(string nameButton, string commandIdButton, string path, int indexRow, int indexColumn, string cookie)
        {
            NameButton = nameButton ?? "";
            CommandIdButton = commandIdButton ?? "";
            // A button with no command gets no icon, and a missing icon path otherwise falls back
            // to the default image.
            if (CommandIdButton == "")
            {
                PathToIcon = "";
            }
            else
            {
                PathToIcon = path ?? "pack://application:,,,/Revit.ObleVex;component/Images/Icons/dontHaveImageSource.ico";
            }
            IndexRow = indexRow;
            IndexColumn = indexColumn;
            if (cookie != null)
            {
                // Keeps the last '_' segment, skipping one trailing empty segment. For example,
                // "x_y_" gives "y" and "x_y" gives "y".
                var listCookie = cookie.Split('_').ToList();
                if (listCookie.Last() == "" && listCookie.Count > 1)
                {
                    Cookie = listCookie[listCookie.Count - 2];
                }
                else
                {
                    Cookie = listCookie.Last();
                }
            }
            else
            {
                Cookie = "";
            }
        }
    }
    /// <summary>
    /// Класс, сериализующийся в json. Для считывания пользовательских профилей. 
    /// Часть пользовательских настроек
    /// </summary>
    internal class FlowProfile
    {
        /// <summary>
        /// Имя пользовательского профиля 
        /// </summary>
        [JsonProperty("Profile name")]
        public string Name { get; set; }
        /// <summary>
        /// Кнопки пользовательского профиля 
        /// </summary>
        [JsonProperty("Commands")]
        public List<FlowButton> Buttons { get; set; }
        /// <summary>
        /// Порядок сортировки профиля
        /// </summary>
        [JsonProperty("Index")]
        public int Index { get; set; }
        /// <summary>
        /// Вид отображения (Collapse || Extend)
        /// </summary>
        [JsonProperty("ViewType")]
        public ViewTypes ViewType { get; set; }
        /// <summary>
        /// Констуктор класса настроек пользовательского профиля
        /// </summary>
        /// <param name="profileName">Профиль</param>
        /// <param name="index">Порядок сортировки профиля</param>
        public FlowProfile(string profileName, int index, ViewTypes view = ViewTypes.None)
        {
            Name = profileName;
            Index = index;
            Buttons = new List<FlowButton>();
            ViewType = view;
        }
        /// <summary>
        /// Maps a cell of a 3 by 5 grid to a slot from 0 to 13. Cell (1,2) and any cell outside the
        /// grid map to -1.
        /// </summary>
        private int GetIndexFlowProfileButton(int row, int col)
        {
            if (row == 0 && col == 0)
            {
                return 0; // Верхний левый крайний
            }
            else if (row == 0 && col == 1)
            {
                return 1; // Верхний левый внутренний
            }
            else if (row == 0 && col == 2)
            {
                return 2; // Верхний центр
            }
            else if (row == 0 && col == 3)
            {
                return 3; // Верхний правый внутренний
            }
            else if (row == 0 && col == 4)
            {
                return 4; // Верхний правый крайний
            }
            else if (row == 1 && col == 0)
            {
                return 5; // Центр левый крайний
            }
            else if (row == 1 && col == 1)
            {
                return 6; // Центр левый внутренний
            }
            else if (row == 1 && col == 3)
            {
                return 7; // Центр правый внутренний
            }
            else if (row == 1 && col == 4)
            {
                return 8; // Центр правый крайний
            }
            else if (row == 2 && col == 0)
            {
                return 9; // Нижний левый крайний
            }
            else if (row == 2 && col == 1)
            {
                return 10; // Нижний левый внутренний
            }
            else if (row == 2 && col == 2)
            {
                return 11; // Нижний центр
            }
            else if (row == 2 && col == 3)
            {
                return 12; // Нижний правый внутренний
            }
            else if (row == 2 && col == 4)
            {
                return 13; // Нижний правый крайний
            }
            else
                return -1;
        }
        internal FlowButton GetFlowButton(int row, int col)
        {
            int index = GetIndexFlowProfileButton(row, col);
            // Indexing with -1 throws ArgumentOutOfRangeException. The list must also hold at
            // least index+1 buttons.
            return Buttons[index];
        }
    }
}
