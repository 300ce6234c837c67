using Lordalia.Portable.ViewModels;
using System.Threading.Tasks;

namespace Lordalia.Portable.Services.Navigation
{
	public interface INavigationService
	{
		bool CanNavigateBack { get; }
		Task NavigateToAsync<TViewModel>() where TViewModel : ViewModelBase;
		Task NavigateToAsync<TViewModel>(object parameter) where TViewModel : ViewModelBase;
		Task NavigateBackAsync();
		Task RemovePreviousFromBackStackAsync();
		Task RemoveBackStackAsync();
	}
}
