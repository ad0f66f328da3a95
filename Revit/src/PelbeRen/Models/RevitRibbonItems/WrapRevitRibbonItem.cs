/*
 * Holds the display name, id, image and cookie of one host ribbon command. The constructor
 * flattens line breaks in the name into spaces and keeps the full cookie. It also derives a short
 * cookie from the cookie's last meaningful underscore-separated segment.
 */
using System.Linq;
using System.Collections.Generic;

using Autodesk.Windows;

using Revit.ObleVex;

namespace Revit.PelbeRen.Models.RevitRibbonItems
{
    /// <summary>
    /// Обертка для получения информации о кнопках Ревит
    /// </summary>
    internal class WrapRevitRibbonItem: RibbonItem
    {
        /// <summary>
        /// Получение имени кнопки
        /// </summary>
        public string ButtonName { get; private set; }

        /// <summary>
        /// Получение Id кнопки
        /// </summary>
        public string ButtonID { get; private set; }

        /// <summary>
        /// Изображение кнопки
        /// </summary>
        public System.Windows.Media.ImageSource ImageSource { get; private set; }

        /// <summary>
        /// Куки кнопки
        /// </summary>
        public string ButtonCookie { get; private set; }

        /// <summary>
        /// Исходное значение куки кнопки
        /// </summary>
        public string CookieOriginal { get; private set; }

        /// <summary>
        /// Присваиваемый путь к изображению
        /// </summary>
        private string _imagePath = "";

        /// <summary>
        /// Конструктор инициализции
        /// </summary>
        /// <param name="buttonName">Имя кнопки</param>
        /// <param name="buttonID">Id кнопки</param>
        /// <param name="imageSource">Изображение кнопки</param>
        /// <param name="cookie">Cookie кнопки</param>
        public WrapRevitRibbonItem(string buttonName, string buttonID, System.Windows.Media.ImageSource imageSource, string cookie)
        {
            // buttonName must not be null, since Replace is called on it directly; turning CR and
            // LF into spaces keeps multi-line ribbon captions on one line in the picker.
            this.ButtonName = buttonName.Replace('\r',' ').Replace('\n',' ');
            this.ButtonID = buttonID;
            this.ImageSource = imageSource;
            this.CookieOriginal = cookie;
            if(cookie != null)
            {
                // Splitting on underscore: "A_B_C" gives ["A","B","C"], while "A_B_" gives
                // ["A","B",""], whose last piece is empty.
                List<string> split = cookie.Split('_').ToList();
                // A trailing underscore leaves an empty last piece, so the segment before it is
                // used: "A_B_" yields "B". Without a trailing underscore, "A_B_C" yields "C", and
                // a cookie with no underscore is kept whole.
                if(split.Last() == "" && split.Count > 1)
                {
                    this.ButtonCookie = split[split.Count-2];
                }
                else
                {
                    this.ButtonCookie = split.Last();
                }
            }
            else
                this.ButtonCookie = "";
        }
        private System.Windows.Media.Imaging.BitmapImage _bitmapImage = null;
    }
}
