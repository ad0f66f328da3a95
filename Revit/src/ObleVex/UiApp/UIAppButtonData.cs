using System;

using Autodesk.Revit.UI;

using System.Windows.Media.Imaging;

namespace Revit.ObleVex.UiApp
{
    /// <summary>
    /// Класс хранит данные по кнопкам, создаваемых в интерфейсе Revit
    /// </summary>
    internal class UIAppButtonData
    {
        #region Fields
        private PushButtonData _pushButtonData;
        private string _commandName;
        private string _pathAssemblyCommands;

        #endregion

        #region Constructors
        /// <summary>
        /// Конструктор класса
        /// </summary>
        /// <param name="name"></param>
        /// <param name="text"></param>
        /// <param name="assemblyCommands"></param>
        /// <param name="commandName"></param>
        public UIAppButtonData(string name, string text, string assemblyCommands, string commandName)
        {
            _commandName = commandName;
            _pathAssemblyCommands = assemblyCommands;
            // The button data is created once here, and all later setters change this same object.
            _pushButtonData = new PushButtonData(name, text, _pathAssemblyCommands, _commandName);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Свойство содержит в себе полное имя класса команды, расположенной в привязанной сборки
        /// </summary>
        public string CommandName { get => _commandName; }
        #endregion

        #region Methods override
        /// <summary>
        /// Возвращает объект содержащий данные о кнопки 
        /// </summary>
        /// <returns></returns>
        public PushButtonData GetPushButtonData()
        { 
            return _pushButtonData;  
        }
        /// <summary>
        /// Устанавливает картинку для кнопки по вертикали
        /// </summary>
        public void CreateLargeImage(string path)
        {
            // A pack URI resolves only if the named assembly and resource exist; otherwise
            // building the image throws.
            _pushButtonData.LargeImage = new BitmapImage(new Uri(path));
        }
        /// <summary>
        /// Устанавливает маленькую картинку для кнопки по горизонтали
        /// </summary>
        public void CreateSmallImage(string path)
        {
            _pushButtonData.Image = new BitmapImage(new Uri(path));
        }
        #endregion


        #region Properties

        /// <summary>
        /// These properties read and write the underlying button data directly instead of keeping a
        /// separate copy.
        /// </summary>
        public string ToolTip { get => _pushButtonData.ToolTip; set => _pushButtonData.ToolTip = value; }
        public string LongDescription { get => _pushButtonData.LongDescription; set => _pushButtonData.LongDescription = value; }

        #endregion
    }
}
