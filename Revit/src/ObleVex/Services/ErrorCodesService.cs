/*
 * Defines the fixed set of user-facing messages as static ErrorCode instances, each with a title,
 * a description and a numeric code, and formats any of them into one line. The failure codes form
 * a sequence from 1305001 to 1305015, while several success, warning and validation messages share
 * the code -1. The properties are created once at type initialization.
 */
using Revit.ObleVex.Models.Errores;

namespace Revit.ObleVex.Services
{
    internal class ErrorCodesService
    {
        /// <summary>
        /// The arguments are title, description and code. Titles repeat across many entries, so the
        /// code or the description is what tells them apart.
        /// </summary>
        internal static ErrorCode IsNotFountLicense { get; private set; } = new ErrorCode("Ошибка получения лицензии", "Лицензионный ключ PelbeRen не активный. Обратитесь в службу поддержки PelbeRen.", 1305001);
        internal static ErrorCode ExpiredLicense { get; private set; } = new ErrorCode("Ошибка получения лицензии", "Истек срок действия лицензии PelbeRen.", 1305002);
        internal static ErrorCode LicenseIsNotActive { get; private set; } = new ErrorCode("Ошибка получения лицензии", "Лицензия PelbeRen не активна. Введите лицензионный ключ в программе Revit.", 1305003);

        internal static ErrorCode NotFoundEmbeddedApiAddress { get; private set; } = new ErrorCode("Ошибка получения лицензии", "Не определен путь запроса к серверу.", 1305004);
        internal static ErrorCode InvalidGetNtpTime { get; private set; } = new ErrorCode("Ошибка получения лицензии", "Не удалось проверить лицензию. Отсутствует подключение к интернету.", 1305005);
        internal static ErrorCode OperationNotAvailable { get; private set; } = new ErrorCode("Ошибка выполнения команды", "В данный момент выполнение команды не доступно.", 1305006);
        internal static ErrorCode InvalidProfileName { get; private set; } = new ErrorCode("Ошибка именования профиля", "Имя профиля не может быть пустым.", 1305007);
        internal static ErrorCode LicenseIsActivatedOtherCustomer { get; private set; } = new ErrorCode("Ошибка получения лицензии", "Лицензия PelbeRen уже активирована другим пользователем.", 1305008);
        internal static ErrorCode DeleteLastProfile { get; private set; } = new ErrorCode("Ошибка удаления профиля", "Нельзя удалить единственный профиль.", 1305009);
        internal static ErrorCode ProfileOverflow { get; private set; } = new ErrorCode("Ошибка добавления профиля", "Допускается создание не более пяти профилей.", 1305010);
        internal static ErrorCode NotActiveFromPersonalAccount { get; private set; } = new ErrorCode("Лицензия не активирована", "Необходимо зарегистрировать лецензию PelbeRen в личном кабинете пользователя или в программе Revit.", 1305011);
        internal static ErrorCode FailedResponseFromDB { get; private set; } = new ErrorCode("Ошибка проверки лицензии", "Не удалось проверить лицензию PelbeRen. Обратитесь в службу поддержки.", 1305012);

        /// <summary>
        /// This is the only entry built with a fourth argument.
        /// </summary>
        internal static ErrorCode LockedApplication { get; private set; } = new ErrorCode("Приложение не доступно", "Приложение PelbeRen не доступно. Проверте активацию лицензии или обратитесь в поддержку.", 1305013, "Лицензия заблокирована разработчиком");
        /// <summary>
        /// From here on, the properties are public with internal setters, so code elsewhere in the
        /// assembly can replace them. The entries above have private setters and can only be
        /// reassigned inside this class.
        /// </summary>
        public static ErrorCode LicenseRegisteredSuccessfully { get; internal set; } = new ErrorCode("Регистрация пользователя", "Приложение PelbeRen успешно лицензировано", -1);
        public static ErrorCode LicenseActivateSuccessfully { get; internal set; } = new ErrorCode("Успешно", "PelbeRen успешно активирован. Требуется перезагрузка Revit.", -1);
        public static ErrorCode LicenseIsAlreadyActivated { get; internal set; } = new ErrorCode("Успешно", "PelbeRen уже активирован на данном компьютере.", -1);
        public static ErrorCode LicenseNotActivate { get; internal set; } = new ErrorCode("Ошибка", "Лицензионный ключ не активирован. Необходимо активировать ключ и перезапустить Revit.", -1);
        /// <summary>
        /// Codes 1305014 and 1305015 continue the sequence after LockedApplication's 1305013.
        /// Because -1 is shared by several entries, it does not identify a single message.
        /// </summary>
        public static ErrorCode EmptyFields { get; internal set; } = new ErrorCode("Ошибка", "Не все поля заполнены.", 1305014);
        public static ErrorCode IncorrectEmail { get; internal set; } = new ErrorCode("Ошибка", "Не корректный email", 1305015);
        public static ErrorCode ClientIsJoinToLicense { get; internal set; } = new ErrorCode("Предупреждение", "Данный лицензионный ключ уже зарегистрирован.", -1);
        public static ErrorCode EmptyLicenseKey { get; internal set; } = new ErrorCode("Ошибка", "Не заполнено поле \"Лицензионный ключ\"", -1);
        public static ErrorCode DefaultHotKey { get; internal set; } = new ErrorCode("Предупреждение", "Комбинация вызова PelbeRen установлена по-умолчанию [Control + Space]", -1); 

        /// <summary>
        /// Joins the title, then ". ", the description, then the code in square brackets. For
        /// ProfileOverflow, the text ends with "[1305010]", and any -1 entry ends with "[-1]". A
        /// null argument throws NullReferenceException.
        /// </summary>
        public static string GetErrorCode(ErrorCode errorCodes)
        {
            return $"{errorCodes.Title}. {errorCodes.Description}, код ошибки [{errorCodes.Code}]";
        }
    }
}
