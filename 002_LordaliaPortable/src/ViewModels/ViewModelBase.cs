using System.ComponentModel;
using System.Threading.Tasks;

namespace Lordalia.Portable.ViewModels
{
    /// <summary>
    /// Base of the bindable view models and rows. NavigationService calls InitializeAsync with the
    /// navigation parameter before it binds the page.
    /// </summary>
    public abstract class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public virtual Task InitializeAsync(object navigationData)
        {
            return Task.FromResult(false);
        }
    }
}
