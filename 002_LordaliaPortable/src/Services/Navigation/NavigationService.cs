/*
 * Navigation keyed on view model types: a view model type is mapped by name to a page type in the
 * same assembly, the page is created, given a new initialized view model if it has no binding
 * context, and pushed onto the main NavigationPage. The other methods pop or prune that stack and
 * do nothing when the main page is not a NavigationPage.
 */
using Lordalia.Portable.ViewModels;
using System;
using System.Globalization;
using System.Reflection;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Lordalia.Portable.Services.Navigation
{

	public class NavigationService : INavigationService
	{
		public bool CanNavigateBack
		{
			get
			{
				var mainPage = Application.Current.MainPage as NavigationPage;
				if (mainPage == null)
					return false;
				// The root page is in NavigationStack too, so a single page already gives true.
				return mainPage.Navigation.NavigationStack.Count > 0;
			}
		}
		public Task NavigateToAsync<TViewModel>() where TViewModel : ViewModelBase
		{
			return InternalNavigateToAsync(typeof(TViewModel), null);
		}

		public Task NavigateToAsync<TViewModel>(object parameter) where TViewModel : ViewModelBase
		{
			return InternalNavigateToAsync(typeof(TViewModel), parameter);
		}

		public async Task NavigateBackAsync()
		{
			var mainPage = Application.Current.MainPage as NavigationPage;
			if (mainPage != null)
				await mainPage.Navigation.PopAsync();
		}

		/// <summary>
		/// Removes the page directly below the top one; with fewer than two pages the index goes
		/// negative and the indexer throws.
		/// </summary>
		public Task RemovePreviousFromBackStackAsync()
		{
			var mainPage = Application.Current.MainPage as NavigationPage;
			if (mainPage != null)

				mainPage.Navigation.RemovePage(mainPage.Navigation.NavigationStack[mainPage.Navigation.NavigationStack.Count - 2]);
			return Task.FromResult(true);
		}

		public Task RemoveBackStackAsync()
		{
			var mainPage = Application.Current.MainPage as NavigationPage;
			if (mainPage != null)
			{
				// Walks down from the page below the top to the root, so removals never shift
				// indexes still to be visited, leaving only the top page.
				for (int i = mainPage.Navigation.NavigationStack.Count - 2; i >= 0; i--)
				{
					var page = mainPage.Navigation.NavigationStack[i];
					mainPage.Navigation.RemovePage(page);
				}
			}
			return Task.FromResult(true);
		}

		/// <summary>
		/// Every "Model" in the full name is removed, so
		/// "Lordalia.Portable.ViewModels.LoginViewModel" becomes
		/// "Lordalia.Portable.Views.LoginView". The page must live in the view model's assembly, or
		/// null comes back.
		/// </summary>
		Type GetViewTypeForViewModel(Type viewModelType)
		{
			var viewName = viewModelType.FullName.Replace("Model", string.Empty);
			var viewModelAssemblyName = viewModelType.GetTypeInfo().Assembly.FullName;
			var viewAssemblyName = string.Format(CultureInfo.InvariantCulture, "{0}, {1}", viewName, viewModelAssemblyName);
			var viewType = Type.GetType(viewAssemblyName);
			return viewType;
		}

		async Task InternalNavigateToAsync(Type viewModelType, object parameter)
		{
			Page page = CreatePage(viewModelType);
			// A page that set its own BindingContext keeps it; otherwise the view model is created
			// and InitializeAsync is awaited before binding, so the page binds to an initialized
			// model.
			if (page.BindingContext == null)
			{
				var viewModel = (ViewModelBase)Activator.CreateInstance(viewModelType);
				await viewModel.InitializeAsync(parameter);
				page.BindingContext = viewModel;
			}
			var navigationPage = Application.Current.MainPage as NavigationPage;
			if (navigationPage != null)
			{
				await navigationPage.PushAsync(page);
			}
			else
			{
				// Without a NavigationPage, the new page becomes the root of a fresh one that
				// replaces MainPage.
				Application.Current.MainPage = new NavigationPage(page);
			}

		}

		Page CreatePage(Type viewModelType)
		{
			Type pageType = GetViewTypeForViewModel(viewModelType);
			if (pageType == null)
			{
				throw new Exception($"Cannot locate page type for {viewModelType}");
			}

			// Needs a public parameterless constructor; a type that is not a Page yields null here
			// and fails at BindingContext in the caller.
			return Activator.CreateInstance(pageType) as Page;
		}
	}
}
