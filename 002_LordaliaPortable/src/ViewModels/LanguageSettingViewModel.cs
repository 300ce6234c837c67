/*
 * Backs a settings screen for the language choice and the display-images option. Choosing a
 * language applies it at once through SetLanguage. SaveCommand writes only the display-images flag
 * back to the stored tenant info, then opens the sales tab page and closes every open popup.
 */
using Lordalia.Portable.DB;
using Lordalia.Portable.Localization;
using Lordalia.Portable.Pages;
using Lordalia.Portable.SqliteModel;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Xamarin.Forms;

namespace Lordalia.Portable.ViewModels
{
	public class LanguageSettingViewModel : ViewModelBase
	{
		private LangugeName _SelectedLanguage;
		private bool _alertSoundEnableDesable;
		private bool _displayImageEnableDesable;
		public LangugeName SelectedLanguage
		{
			get { return _SelectedLanguage; }
			// Every assignment reapplies the language, even when the value is unchanged. A null
			// value throws inside SetLanguage, and the exception is swallowed there.
			set
			{ _SelectedLanguage = value; SetLanguage(); }
		}
		public bool AlertSoundEnableDesable
		{
			get
			{
				return _alertSoundEnableDesable;
			}
			set
			{
				if (_alertSoundEnableDesable != value)
				{
					_alertSoundEnableDesable = value;
					// Turning alert sound on or off sets DisplayImageEnableDesable to the same
					// value. That property raises its own change notification before this one
					// does.
					DisplayImageEnableDesable = _alertSoundEnableDesable;
					OnPropertyChanged(nameof(AlertSoundEnableDesable));
				}
			}
		}

		public bool DisplayImageEnableDesable
		{
			get
			{
				return _displayImageEnableDesable;
			}
			set
			{
				if (_displayImageEnableDesable != value)
				{
					_displayImageEnableDesable = value;
					OnPropertyChanged(nameof(DisplayImageEnableDesable));
				}
			}
		}

		/// <summary>
		/// The constructor replaces this list, so in use the second entry carries the value "te".
		/// </summary>
		public List<LangugeName> Languages { get; set; } = new List<LangugeName>()
		{
			new LangugeName(){Name="English", Value="en"},
			new LangugeName(){Name="Regional Language", Value="re"}
		};
		public ICommand SaveCommand { get; set; }

		public LanguageSettingViewModel()
		{
			try
			{
				List<LangugeName> Languages = new List<LangugeName>()
			{
				new LangugeName(){Name="English", Value="en"},
				new LangugeName(){Name="Regional Language", Value="te"}
			};
				this.Languages = Languages;
				TenantAPIURLInfo tenantInfo = FlexiLocalDBController.Instance.GetTenantAPIURLInfo();
				// The display-images switch starts from the stored tenant setting.
				DisplayImageEnableDesable = tenantInfo.DisplayImages;
				SaveCommand = new Command(async () =>
				{
					try
					{
						// Reads the tenant info again so that only DisplayImages changes in the
						// stored record.
						TenantAPIURLInfo currentTenantInfo = FlexiLocalDBController.Instance.GetTenantAPIURLInfo();
						currentTenantInfo.DisplayImages = DisplayImageEnableDesable;
						FlexiLocalDBController.Instance.UpdateTenantAPIURLInfo(currentTenantInfo);
						// The sales tab is pushed before the popups are closed. Exceptions in
						// either step are swallowed.
						await Application.Current.MainPage.Navigation.PushModalAsync(new FlexiSalesTab(new FlexiSalesMainNewModel()));
						await PopupNavigation.Instance.PopAllAsync();

					}
					catch (Exception)
					{

					}
				});
			}
			catch (Exception)
			{
			}
		}
		private void SetLanguage()
		{
			try
			{
				App.CurrentLanguage = SelectedLanguage.Value;
				// Broadcasts the new culture code, with an empty message key, to subscribers of
				// CultureChangedMessage.
				MessagingCenter.Send<object, CultureChangedMessage>(this, string.Empty, new CultureChangedMessage(SelectedLanguage.Value));
			}
			catch (Exception)
			{
			}
		}

	}
	/// <summary>
	/// Pairs a display name with the culture code that SetLanguage applies.
	/// </summary>
	public class LangugeName
	{
		public string Name { get; set; }
		public string Value { get; set; }
	}
}
