/*
 * Runtime check results for one user, with change notification so that bound views refresh.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using IISFtpManager.Annotations;

namespace IISFtpManager.Model
{
    public class FtpUserState : INotifyPropertyChanged
    {
        /// <summary>
        /// Null means not yet checked; true and false are check results.
        /// </summary>
        private bool? _windowsUserExists;
        public bool? WindowsUserExists
        {
            get => _windowsUserExists;
            set
            {
                // Assigning the current value again raises no event.
                if (value == _windowsUserExists) return;
                _windowsUserExists = value;
                OnPropertyChanged();
            }
        }
        
        /// <summary>
        /// FolderHelper sets this to true or false after checking the disk.
        /// </summary>
        private bool? _ftpFolderExists;
        public bool? FtpFolderExists
        {
            get => _ftpFolderExists;
            set
            {
                if (value == _ftpFolderExists) return;
                _ftpFolderExists = value;
                OnPropertyChanged();
            }
        }
        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // CallerMemberName fills in the property name, so the setters pass no argument.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
