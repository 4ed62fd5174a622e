/*
 * Saved application settings: the system paths and names, plus a read-only switch that raises
 * change notification for bindings.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using IISFtpManager.Annotations;

namespace IISFtpManager.Model
{
    [System.Serializable]
    public class Settings : INotifyPropertyChanged
    {
        /// <summary>
        /// Read-only is the default, so StaticAppSettings.SaveUserList writes nothing until this is
        /// set to false.
        /// </summary>
        private bool _readOnlyModus = true;
        /// <summary>
        /// Starts as a new instance, so SystemSettings is not null unless it is assigned null.
        /// </summary>
        public SystemSettings SystemSettings { get; set; } = new SystemSettings();

        public bool ReadOnlyModus
        {
            get => _readOnlyModus;
            set
            {
                if (value == _readOnlyModus) return;
                _readOnlyModus = value;
                OnPropertyChanged();
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
