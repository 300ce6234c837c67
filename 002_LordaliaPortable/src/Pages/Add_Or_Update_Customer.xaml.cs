using Lordalia.Portable.ViewModels;
using System;
using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lordalia.Portable.Pages
{
    /// <summary>
    /// Full-screen add customer page of the sales screen's customer icon; Create saves the
    /// customer through CustomerViewModel and closes the page.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Add_Or_Update_Customer : ContentPage
    {
        public INotifyPropertyChanged Model { get; set; }

        public Add_Or_Update_Customer(FlexiSalesMainNewModel model)
        {
            Model = model;
            InitializeComponent();
            BindingContext = new CustomerViewModel(string.Empty, "customer");
        }

        private async void ClosePage(object sender, EventArgs e)
        {
            await Navigation.PopModalAsync();
        }
    }
}
