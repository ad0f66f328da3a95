/*
 * Backs the licence key window. Activation sends the entered key through
 * LicensingService.ActivationLicense; registration sends the key with the e-mail and the BCrypt hash
 * of the password through RegistrationLicense. Each outcome is shown in a message window with the
 * texts of ErrorCodesService or the server's own messages, and only a successful answer writes the
 * customer record to the licence file. IsLocked is left as it is: the add-in opens after Revit
 * restarts and the start-up licence check passes.
 */
using Prism.Commands;
using Prism.Mvvm;
using Revit.ObleVex.Models.Errores;
using Revit.ObleVex.Models.Licensing;
using Revit.ObleVex.Models.LogMessage;
using Revit.ObleVex.Models.Paths;
using Revit.ObleVex.Services;
using System;
using System.Text.RegularExpressions;

namespace Revit.ObleVex.Commands.TabCommands.ActivationKey
{
    internal class ActivationKey_ViewModel : BindableBase
    {
        private readonly LicensingService _licensingService = new LicensingService();

        /// <summary>
        /// Лицензионный ключ
        /// </summary>
        private string _licenseKey = string.Empty;
        public string LicenseKey
        {
            get { return _licenseKey; }
            set { _licenseKey = value; RaisePropertyChanged(); }
        }

        /// <summary>
        /// Email пользователя
        /// </summary>
        private string _email = string.Empty;
        public string Email
        {
            get { return _email; }
            set { _email = value; RaisePropertyChanged(); }
        }

        /// <summary>
        /// Пароль пользователя; PasswordBox не поддерживает привязку, поэтому задается из окна
        /// </summary>
        public string Password { get; set; } = string.Empty;

        /// <summary>
        /// Активация лицензионного ключа
        /// </summary>
        public DelegateCommand ActivateCommand { get; }

        /// <summary>
        /// Регистрация лицензионного ключа
        /// </summary>
        public DelegateCommand RegisterCommand { get; }

        /// <summary>
        /// Закрытие окна
        /// </summary>
        public DelegateCommand CancelCommand { get; }

        public ActivationKey_ViewModel()
        {
            ActivateCommand = new DelegateCommand(Activate);
            RegisterCommand = new DelegateCommand(Register);
            CancelCommand = new DelegateCommand(OnCloseWindow);
        }

        private async void Activate()
        {
            if (string.IsNullOrWhiteSpace(LicenseKey))
            {
                WindowService.CreateMessageWindow(ErrorCodesService.EmptyLicenseKey).ShowDialog();
                return;
            }

            // The add-in is unlocked only when the start-up check was accepted by the server.
            if (!GlobalDataApplication.IsLocked)
            {
                WindowService.CreateMessageWindow(ErrorCodesService.LicenseIsAlreadyActivated).ShowDialog();
                return;
            }

            // The record from the licence file keeps its e-mail and password, only the key changes.
            CustomerDto customerDto = _licensingService.ReadFromFileCustomerDto(GlobalDataApplication.CurrentRevitVersion)
                ?? new CustomerDto { Email = string.Empty, Password = string.Empty };

            // Null: the key is no GUID or the answer could not be read.
            ResponseFromServer response = await _licensingService.ActivationLicense(customerDto, LicenseKey.Trim());
            ShowAnswer(response, customerDto, ErrorCodesService.LicenseActivateSuccessfully);
        }

        private async void Register()
        {
            if (string.IsNullOrWhiteSpace(LicenseKey))
            {
                WindowService.CreateMessageWindow(ErrorCodesService.EmptyLicenseKey).ShowDialog();
                return;
            }

            if (string.IsNullOrWhiteSpace(Email) || string.IsNullOrEmpty(Password))
            {
                WindowService.CreateMessageWindow(ErrorCodesService.EmptyFields).ShowDialog();
                return;
            }

            if (!Regex.IsMatch(Email.Trim(), @"^[^@\s]+@[^@\s]+\.[^@\s]+$"))
            {
                WindowService.CreateMessageWindow(ErrorCodesService.IncorrectEmail).ShowDialog();
                return;
            }

            if (!Guid.TryParse(LicenseKey.Trim(), out Guid licenseKey))
            {
                WindowService.CreateMessageWindow(ErrorCodesService.LicenseNotActivate).ShowDialog();
                return;
            }

            CustomerDto fileCustomerDto = _licensingService.ReadFromFileCustomerDto(GlobalDataApplication.CurrentRevitVersion);
            if (fileCustomerDto != null && fileCustomerDto.LicenseKey == licenseKey && !string.IsNullOrEmpty(fileCustomerDto.Email))
            {
                WindowService.CreateMessageWindow(ErrorCodesService.ClientIsJoinToLicense).ShowDialog();
                return;
            }

            CustomerDto customerDto = new CustomerDto
            {
                Email = Email.Trim(),
                Password = CryptographService.CryptPassword(Password),
                LicenseKey = licenseKey
            };

            // RegistrationLicense lets a failed request through, so it is logged here.
            ResponseFromServer response = null;
            try
            {
                response = await _licensingService.RegistrationLicense(customerDto);
            }
            catch (Exception ex)
            {
                LoggerService.SendLogMessage(new LogMessageToFile(Paths.GetPathLogFile(GlobalDataApplication.CurrentRevitVersion)), ex);
            }
            ShowAnswer(response, customerDto, ErrorCodesService.LicenseRegisteredSuccessfully);
        }

        /// <summary>
        /// Shows the outcome; a refusal shows the server's messages joined by commas.
        /// </summary>
        private void ShowAnswer(ResponseFromServer response, CustomerDto customerDto, ErrorCode success)
        {
            if (response == null)
            {
                WindowService.CreateMessageWindow(ErrorCodesService.LicenseNotActivate).ShowDialog();
            }
            else if (!response.IsSuccess)
            {
                WindowService.CreateMessageWindow(ErrorCodesService.LicenseNotActivate.Title, string.Join(", ", response.Messages ?? new string[0])).ShowDialog();
            }
            else
            {
                _licensingService.WriteToFileCustomerDto(customerDto);
                WindowService.CreateMessageWindow(success).ShowDialog();
                OnCloseWindow();
            }
        }

        /// <summary>
        /// Закрытие окна
        /// </summary>
        public event EventHandler CloseWindow;
        private void OnCloseWindow()
        {
            CloseWindow?.Invoke(this, EventArgs.Empty);
        }
    }
}
