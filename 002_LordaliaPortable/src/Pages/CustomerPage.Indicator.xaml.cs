/*
 * Adds two disposable scopes to the CustomerPage popup that show a loading indicator while a using
 * block runs and keep it on for at least two seconds. Each scope starts a 2000 ms delay and turns
 * its indicator on when constructed. On Dispose it schedules turning the indicator off once that
 * delay has finished. Disablelayout wraps view-model flag changes in a BusyIndicatorScope on
 * syncIndicator, and taps on the background never close the popup.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Lordalia.Portable.Behaviours;
using Telerik.XamarinForms.Primitives;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Pages;
using Lordalia.Portable.ViewModels;
using Lordalia.Portable.Helpers;

namespace Lordalia.Portable.Pages
{
    public partial class CustomerPage : PopupPage
    {
        /// <summary>
        /// Drives a plain ActivityIndicator through IsVisible and IsRunning.
        /// </summary>
        private class ActivityIndicatorScope : IDisposable
        {
            private bool showIndicator;
            private ActivityIndicator indicator;
            private Task indicatorDelay;

            public ActivityIndicatorScope(ActivityIndicator indicator, bool showIndicator)
            {
                try
                {
                    this.indicator = indicator;
                    this.showIndicator = showIndicator;

                    if (showIndicator)
                    {
                        // The delay starts before the block runs, so the minimum time counts from
                        // construction. For example, a block that ends after 300 ms still leaves
                        // the indicator on until about 2000 ms.
                        indicatorDelay = Task.Delay(2000);
                        SetIndicatorActivity(true);
                    }
                    else
                    {
                        // An already completed task keeps indicatorDelay non-null, though Dispose
                        // ignores it when showIndicator is false.
                        indicatorDelay = Task.FromResult(0);
                    }
                }
                catch (Exception ex)
                {

                    
                }
            }

            private void SetIndicatorActivity(bool isActive)
            {
                try
                {
                    indicator.IsVisible = isActive;
                    indicator.IsRunning = isActive;
                }
                catch (Exception ex)
                {


                }
            }

            public void Dispose()
            {
                try
                {
                    if (showIndicator)
                    {
                        // The scheduler is taken from the thread calling Dispose, so the hide runs
                        // there. Dispose therefore needs a synchronization context, such as the UI
                        // thread's, or FromCurrentSynchronizationContext throws and the catch
                        // swallows it.
                        indicatorDelay.ContinueWith(t => SetIndicatorActivity(false), TaskScheduler.FromCurrentSynchronizationContext());
                    }
                }
                catch (Exception ex)
                {


                }
            }
        }

        /// <summary>
        /// Same pattern as ActivityIndicatorScope, but for a Telerik RadBusyIndicator toggled
        /// through IsBusy.
        /// </summary>
        private class BusyIndicatorScope : IDisposable
        {
            private bool showIndicator;
            private RadBusyIndicator indicator;
            private Task indicatorDelay;

            public BusyIndicatorScope(RadBusyIndicator indicator, bool showIndicator)
            {
                try
                {
                    this.indicator = indicator;
                    this.showIndicator = showIndicator;

                    if (showIndicator)
                    {
                        indicatorDelay = Task.Delay(2000);
                        SetIndicatorActivity(true);
                    }
                    else
                    {
                        indicatorDelay = Task.FromResult(0);
                    }
                }
                catch (Exception ex)
                {

                    
                }
            }

            private void SetIndicatorActivity(bool isActive)
            {
                try
                {
                    indicator.IsVisible = isActive;
                    indicator.IsBusy = isActive;
                }
                catch (Exception ex)
                {


                }
            }

            public void Dispose()
            {
                try
                {
                    if (showIndicator)
                    {
                        indicatorDelay.ContinueWith(t => SetIndicatorActivity(false), TaskScheduler.FromCurrentSynchronizationContext());
                    }
                }
                catch (Exception ex)
                {


                }
            }
        }

        async Task Disablelayout(bool showActivityIndicator)
        {
            try
            {
                // The indicator appears only when showActivityIndicator is true, and is hidden no
                // sooner than two seconds after this line.
                using (new BusyIndicatorScope(syncIndicator, showActivityIndicator))
                {
                    // If BindingContext is not a CustomerViewModel, viewModel is null, the next
                    // line throws, and the catch ends the method silently.
                    CustomerViewModel viewModel = BindingContext as CustomerViewModel;
                    viewModel.BoolCreateButtoon = false;
                    // RunSpinnerED always mirrors the inverse of BoolCreateButtoon, so the
                    // sequence ends with the button true and the spinner false.
                    viewModel.RunSpinnerED = !viewModel.BoolCreateButtoon;
                    viewModel.BoolCreateButtoon = true;
                    viewModel.RunSpinnerED = !viewModel.BoolCreateButtoon;
                }
            }
            catch (Exception ex)
            {


            }

        }





        /// <summary>
        /// Returning false stops Rg.Plugins.Popup from closing the page when the background is
        /// tapped.
        /// </summary>
        protected override bool OnBackgroundClicked()
        {
            return false;
        }


    }

}
