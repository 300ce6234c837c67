/*
 * Shows a modal popup bound to the given view model and turns it into an awaitable yes/no answer.
 * Show pushes the page and waits on a task that one of the two button handlers completes.
 */
using Lordalia.Portable.ViewModels;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lordalia.Portable.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Popup_View : PopupPage
    {
        private INotifyPropertyChanged Model;
        private TaskCompletionSource<bool> _tcs;

        public Popup_View(Popup_ViewModel model)
        {
            try
            {
                Model = model;
                InitializeComponent();
                BindingContext = Model;
                // Tapping the background does not close the popup, so only the two buttons can
                // complete the task that Show awaits.
                CloseWhenBackgroundIsClicked = false;
            }
            catch (Exception ex)
            {

            }
        }

        public async Task<bool> Show()
        {
            try
            {
                // A new source is made on each call. It is completed only by a button handler.
                _tcs = new TaskCompletionSource<bool>();
                await Navigation.PushPopupAsync(this);
                return await _tcs.Task;
            }
            catch (Exception ex)
            {
                return await _tcs.Task;
            }
        }

        async void Button_Clicked(object sender, EventArgs e)
        {
            try
            {
                await Navigation.PopAllPopupAsync();
                // This runs after every popup has been popped, so the caller of Show resumes with
                // true. If Show was never called, _tcs is null and nothing is signalled.
                _tcs?.SetResult(true);
            }
            catch (Exception ex)
            {

            }
        }

        async void Button_Clicked_1(object sender, EventArgs e)
        {
            try
            {
                await Navigation.PopAllPopupAsync();
                // This takes the same path as the other button, but the caller of Show receives
                // false.
                _tcs?.SetResult(false);
            }
            catch (Exception ex)
            {

            }
        }
    }
}
