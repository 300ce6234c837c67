/*
 * Drives the module page. LoadCommand builds five tiles, showing SKU and promo counts and the last
 * SKU download details read from the local database. The masters, new-masters, promo and bill
 * commands all go through Run, which disables the tiles, shows the spinner and runs one download
 * on FlexiDBController.DefaultManager. Run then logs any exception, clears the progress text and
 * reruns LoadCommand so the counts refresh. Progress text arrives through the "ProcessLabelText"
 * message, and NavigateToFlexiSale opens the sales screen modally.
 */
using Lordalia.Portable.Controller;
using Lordalia.Portable.DB;
using Lordalia.Portable.Helpers;
using Lordalia.Portable.Pages;
using Lordalia.Portable.SqliteModel;
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace Lordalia.Portable.ViewModels
{
    /// <summary>
    /// Home (module) page: one tile per module; masters and import download again through the
    /// login's downloads, promo reloads the promotions, billing reopens the sales screen.
    /// </summary>
    public class InititalViewModel : ViewModelBase
    {
        /// <summary>
        /// Each load replaces the whole collection rather than editing it, and the setter raises
        /// the change.
        /// </summary>
        ObservableCollection<ProductTypes> items = new ObservableCollection<ProductTypes>();
        string proccessLabelText;
        /// <summary>
        /// productEnableDisable is false until a load succeeds, so the tiles start disabled.
        /// </summary>
        bool runSpinner, productEnableDisable;

        public ObservableCollection<ProductTypes> Items { get { return items; } set { items = value; OnPropertyChanged("Items"); } }
        public string ProccessLabelText { get { return proccessLabelText; } set { proccessLabelText = value; OnPropertyChanged("ProccessLabelText"); } }
        public bool RunSpinner { get { return runSpinner; } set { runSpinner = value; OnPropertyChanged("RunSpinner"); } }
        public bool ProductEnableDisable { get { return productEnableDisable; } set { productEnableDisable = value; OnPropertyChanged("ProductEnableDisable"); } }
        public ICommand LoadCommand { get; set; }
        public ICommand LoadMastersCommand { get; set; }
        public ICommand LoadNewMastersCommand { get; set; }
        public ICommand LoadPromosCommand { get; set; }
        public ICommand BillsDownloadCommand { get; set; }
        public ICommand NavigateToFlexiSale { get; set; }

        public InititalViewModel()
        {
            // Any string-typed sender publishing on "ProcessLabelText" sets the label shown during
            // downloads.
            MessagingCenter.Subscribe<string, string>(this, "ProcessLabelText", (sender, arg) => { ProccessLabelText = arg; });

            LoadCommand = new Command(async () =>
            {
                try
                {
                    // If any of these three reads throws, Items and ProductEnableDisable keep
                    // their old values. After Run has disabled the tiles, a failure here therefore
                    // leaves them disabled.
                    var tenantInfo = FlexiLocalDBController.Instance.GetTenantAPIURLInfo();
                    var skus = await FlexiLocalDBController.Instance.GetSKUDetailsLocalAsync();
                    var promos = await FlexiLocalDBController.Instance.GetPromosLocal();
                    // Ids are "masters", "import", "billing", "promo" and "bills", and only the
                    // masters and promo tiles show counts.
                    Items = new ObservableCollection<ProductTypes>
                    {
                        new ProductTypes { Id = "masters", ProductName = "Masters", FontIcon = FontAwesomeLabelConstants.CLOUD_DOWNLOAD, TotalSKUS = "Total SKUs : " + skus.Count,
                            LastDownloadedSkuDate = tenantInfo.LastUpdatedSKUDate, LastDownloadedItem = tenantInfo.skucode },
                        new ProductTypes { Id = "import", ProductName = "Import", FontIcon = FontAwesomeLabelConstants.DOWNLOAD },
                        new ProductTypes { Id = "billing", ProductName = "Billing", FontIcon = FontAwesomeLabelConstants.SHOPPING_CART },
                        new ProductTypes { Id = "promo", ProductName = "Promo", FontIcon = FontAwesomeLabelConstants.TAGS, TotalSKUS = "Total Promos : " + promos.Count },
                        new ProductTypes { Id = "bills", ProductName = "Download Bills", FontIcon = FontAwesomeLabelConstants.CLOUD_DOWNLOAD }
                    };
                    // This is the only place the tiles are enabled again.
                    ProductEnableDisable = true;
                }
                catch (Exception ex)
                {
                    AuditController.AuditLog("Module Page", "Exception at loading modules due to " + ex.Message);
                }
            });

            LoadMastersCommand = new Command(async () =>
            {
                await Run(async dbManager =>
                {
                    var userInfo = FlexiLocalDBController.UserInfo;
                    // The API download and the SKU read happen only when MastersDownload returns
                    // true.
                    if (await LoginViewModel.MastersDownload(userInfo.LocCode, userInfo.POSNo, userInfo.UserId, dbManager))
                    {
                        await LoginViewModel.DownloadMasterWithAPI(userInfo.LocCode, "l");
                        await LoginViewModel.SKuItemsRead(dbManager);
                    }
                });
            });

            LoadNewMastersCommand = new Command(async () =>
            {
                await Run(async dbManager =>
                {
                    // "d" downloads every master again, without the last download date.
                    await LoginViewModel.DownloadMasterWithAPI(FlexiLocalDBController.UserInfo.LocCode, "d");
                    await LoginViewModel.SKuItemsRead(dbManager);
                });
            });

            LoadPromosCommand = new Command(async () =>
            {
                // GeneratePromoData is passed directly, so it must take a FlexiDBController and
                // return a Task.
                await Run(LoginViewModel.GeneratePromoData);
            });

            BillsDownloadCommand = new Command(async () =>
            {
                // The manager passed in is not used; the bills download needs only the location
                // code and POS number.
                await Run(dbManager => LoginViewModel.DownloadBills(FlexiLocalDBController.UserInfo.LocCode, FlexiLocalDBController.UserInfo.POSNo));
            });

            NavigateToFlexiSale = new Command(async () =>
            {
                try
                {
                    // A new sales view model is created on each navigation.
                    await Application.Current.MainPage.Navigation.PushModalAsync(new FlexiSalesTab(new FlexiSalesMainNewModel()));
                }
                catch (Exception ex)
                {
                    AuditController.AuditLog("Module Page", "Exception at navigating to sales due to " + ex.Message);
                }
            });
        }

        /// <summary>
        /// Runs one download with the spinner on and the tiles disabled, then counts the tiles again.
        /// </summary>
        async Task Run(Func<FlexiDBController, Task> download)
        {
            // Tiles are disabled before the spinner starts so nothing else can be tapped while the
            // download runs.
            ProductEnableDisable = false;
            RunSpinner = true;
            try
            {
                // An exception is logged and the cleanup below still runs.
                await download(FlexiDBController.DefaultManager);
            }
            catch (Exception ex)
            {
                AuditController.AuditLog("Module Page", "Exception at download due to " + ex.Message);
            }
            RunSpinner = false;
            ProccessLabelText = "";
            // The command's async body is not awaited, so Run returns before the reload finishes.
            LoadCommand.Execute(null);
        }
    }
}
