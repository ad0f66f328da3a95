/*
 * Backs the update progress window. StartUpdatePlugin lists one remote FTP folder and downloads
 * each file entry into every local directory it was given, counting one progress step per entry
 * and directory pair. Progress, text and opacities are bindable properties. On failure the bar is
 * hidden, the OK button is shown with the error text, and OK raises CloseWindow. Progress steps go
 * through the dispatcher of the thread that built the view model.
 */
using FluentFTP;
using Prism.Commands;
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Threading;
using Newtonsoft.Json;

namespace PelbeRenWatcher.ViewModels
{
    internal class UpdaterProgressBar_ViewModel : BindableBase
    {
        /// <summary>
        /// Should be constructed on the UI thread, because that thread's dispatcher is captured and
        /// receives every progress step.
        /// </summary>
        public UpdaterProgressBar_ViewModel(FtpClient ftpClient, string remotePath, List<string> allDirPath)
        {
            _ftpClient = ftpClient;

            _remotePath = remotePath;

            _allDirPath = allDirPath;

            // Opacities use 0 to 100: the bar starts visible and the button hidden.
            OpacityProgressBar = 100;
            _maxProgressBar = 100;
            _dispatcher = Dispatcher.CurrentDispatcher;
            DescriptionText = "Обновление плагина PelbeRen ...";
            
            Ok = new DelegateCommand(OnOk);
        }

        public double MaxProgressBar
        {
            get => _maxProgressBar;
            set
            {
                _maxProgressBar = value;
                RaisePropertyChanged(nameof(MaxProgressBar));
            }
        }

        public double ValueProgressBar
        {
            get => _valueProgressBar;
            set
            {
                _valueProgressBar = value;
                RaisePropertyChanged(nameof(ValueProgressBar));
            }
        }

        public string DescriptionText
        {
            get => _descriptionText;
            set
            {
                _descriptionText = value;
                RaisePropertyChanged(nameof(DescriptionText));
            }
        }

        public DelegateCommand Ok { get; }

        public double OpacityProgressBar
        {
            get => _opacityProgressBar;
            set
            {
                _opacityProgressBar = value;
                RaisePropertyChanged(nameof(OpacityProgressBar));
            }
        }

        public double OpacityButton
        {
            get => _opacityButton;
            set
            {
                _opacityButton = value;
                RaisePropertyChanged(nameof(OpacityButton));
            }
        }


        #region private fields
        FtpClient _ftpClient = null;
        string _remotePath;
        List<string> _allDirPath = new List<string>();
        double _maxProgressBar;
        double _valueProgressBar;
        /// <summary>
        /// Gives the parameterless UpdateProgressBar a delegate type that Dispatcher.Invoke
        /// accepts.
        /// </summary>
        delegate void ProgressBarDelegate();
        string _descriptionText;
        double _opacityProgressBar = 0;
        double _opacityButton = 0;
        Dispatcher _dispatcher;

        #endregion

        /// <summary>
        /// Raised only by the Ok command; the view model closes nothing itself.
        /// </summary>
        public event EventHandler CloseWindow;

        private void OnCloseWindow()
        {
            CloseWindow?.Invoke(this, EventArgs.Empty);
        }

        private void OnOk()
        {
            OnCloseWindow();
        }

        internal bool StartUpdatePlugin()
        {
            try
            {
                var ListFiles = _ftpClient.GetListing(_remotePath);

                ProgressBarDelegate progressBarDelegate = new ProgressBarDelegate(UpdateProgressBar);

                ValueProgressBar = 0;

                // Every listing entry counts, including folders that are not downloaded, so the
                // bar still reaches its maximum; e.g. 12 entries and 5 directories give 60 steps.
                MaxProgressBar = ListFiles.Length * _allDirPath.Count;

                foreach (var item in ListFiles)
                {
                    foreach (string dirPath in _allDirPath)
                    {
                        // Missing target directories are created, checked again for every entry.
                        if (!Directory.Exists(dirPath))
                        {
                            Directory.CreateDirectory(dirPath);
                        }

                        if (item.Type == FtpObjectType.File)
                        {
                            _ftpClient.DownloadFile(Path.Combine(dirPath, item.Name), item.FullName);
                        }

                        // Each step is sent to the captured dispatcher, so the bound value changes
                        // on the UI thread even when downloading runs elsewhere.
                        _dispatcher.Invoke(progressBarDelegate,
                            System.Windows.Threading.DispatcherPriority.Background);
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                // Any exception from listing, creating a directory or downloading ends the whole
                // loop, and files already downloaded stay in place.
                DescriptionText = $"Ошибка.\n{ex.Message}";
                OpacityProgressBar = 0;
                OpacityButton = 100;
                return false;
            }
        }

        /// <summary>
        /// Adds one step per entry and directory pair; the setter notifies the bound progress bar.
        /// </summary>
        private void UpdateProgressBar()
        {
            ValueProgressBar++;
        }
    }
}
