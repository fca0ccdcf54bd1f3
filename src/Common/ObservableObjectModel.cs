using System.ComponentModel;

namespace Ixtelin.Welbevia.Common
{
    /// <summary>
    /// Base class of the view models and the observable models: raises PropertyChanged so that bound
    /// views update.
    /// </summary>
    public abstract class ObservableObjectModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Tells the bound views that the named property has a new value.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
