/*
 * Backs a screen for choosing between two layouts. Two commands switch between them by swapping
 * two background colour strings and setting a design code. A save command writes that code into
 * the tenant record in the local database, opens the sales tab as a modal page and then closes
 * every open popup. Nothing here sets the design code except the two design commands, so saving
 * before either has run writes null.
 */
using Lordalia.Portable.DB;
using Lordalia.Portable.Pages;
using System;
using System.Windows.Input;
using Xamarin.Forms;
using Rg.Plugins.Popup.Services;
using Lordalia.Portable.Models;
using Lordalia.Portable.SqliteModel;

namespace Lordalia.Portable.ViewModels
{
    public class DesignSettingsModel : ViewModelBase
    {
        #region Fields

        /// <summary>
        /// Holds the chosen design code, "d1" or "d2", and is null until a design command runs. The
        /// setter raises a change only when the value differs.
        /// </summary>
        private string designType;
        public string DesignType
        {
            get
            {
                return this.designType;
            }
            set
            {
                if (DesignType != value)
                {
                    this.designType = value;
                    OnPropertyChanged("DesignType");
                }
            }
        }

        /// <summary>
        /// Background colour strings for the two design choices. These setters notify on every
        /// assignment, even when the value is unchanged.
        /// </summary>
        private string backgroundColorD1;
        public string BackgroundColorD1
        {
            get
            {
                return backgroundColorD1;
            }
            set
            {
                backgroundColorD1 = value;
                OnPropertyChanged("BackgroundColorD1");
            }
        }

        private string backgroundColorD2;
        public string BackgroundColorD2
        {
            get
            {
                return backgroundColorD2;
            }
            set
            {
                backgroundColorD2 = value;
                OnPropertyChanged("BackgroundColorD2");
            }
        }

        /// <summary>
        /// The constructor sets both flags to true and nothing here changes them. Their setters
        /// notify only on a real change.
        /// </summary>
        public bool design1BG;
        public bool Design1BG
        {
            get
            {
                return design1BG;
            }
            set
            {
                if (design1BG != value)
                {
                    design1BG = value;
                    OnPropertyChanged("Design1BG");
                }
            }
        }


        public bool design2BG;
        public bool Design2BG
        {
            get
            {
                return design2BG;
            }
            set
            {
                if (design2BG != value)
                {
                    design2BG = value;
                    OnPropertyChanged("Design2BG");
                }
            }
        }

        /// <summary>
        /// Both flags start true in the constructor and nothing in this class clears them.
        /// </summary>
        bool buttonEnDB, reprintButtonVisibility;
        public bool ButtonEnDB { get { return buttonEnDB; } set { buttonEnDB = value; OnPropertyChanged("ButtonEnDB"); } }
        public bool ReprintButtonVisibility { get { return reprintButtonVisibility; } set { reprintButtonVisibility = value; OnPropertyChanged("ReprintButtonVisibility"); } }

        #endregion Fields

        #region Constructor

        /// <summary>
        /// Both backgrounds start on the same colour string, so the two choices look alike until a
        /// design command swaps them.
        /// </summary>
        public DesignSettingsModel()
        {
            Design1BG = true;
            Design2BG = true;
            BackgroundColorD1 = "#444444";
            BackgroundColorD2 = "#444444";
            ButtonEnDB = true;
            ReprintButtonVisibility = true;

            Design1Command = new Command(async () =>
            {
                try
                {
                    // The two design commands assign the two colours the opposite way round and
                    // store different DesignType codes ("d1" or "d2").
                    BackgroundColorD2 = "#FFFFFF";
                    BackgroundColorD1 = "#444444";
                    DesignType = "d1";
                }
                catch (Exception ex)
                {
                   
                }
            });

            Design2Command = new Command(async () =>
            {
                try
                {
                    BackgroundColorD2 = "#444444";
                    BackgroundColorD1 = "#FFFFFF";
                    DesignType = "d2";
                }
                catch (Exception ex)
                {
                   
                }
            });

            // Reads the tenant record, replaces only its design code and saves it back. Navigation
            // happens only after the update succeeds. Any exception along the way shows its
            // message in an alert and leaves the screen in place.
            SaveCommand = new Command(async () =>
            {
                try
                {
                    TenantAPIURLInfo ownerInfo = FlexiLocalDBController.Instance.GetTenantAPIURLInfo();
                    ownerInfo.DesignType = DesignType;
                    FlexiLocalDBController.Instance.UpdateTenantAPIURLInfo(ownerInfo);
                    await App.Current.MainPage.Navigation.PushModalAsync(new FlexiSalesTab(new FlexiSalesMainNewModel()));
                    // Closes every open popup once the sales tab page has been pushed.
                    PopupNavigation.Instance.PopAllAsync(true);
                }
                catch (Exception ex)
                {
                    await App.Current.MainPage.DisplayAlert("Error", ex.Message, "OK");
                }
            });
        }

        #endregion Constructor

        #region ICommand

        public ICommand SaveCommand
        {
            get;
            set;

        }
        public ICommand Design1Command
        {
            get;
            set;
        }

        public ICommand Design2Command
        {
            get;
            set;
        }
        #endregion ICommand
    }
}
