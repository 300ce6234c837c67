/*
 * Popup page for choosing between two designs. The constructor binds the given
 * DesignSettingsModel. Each image button handler outlines its own frame green, greys the other and
 * writes "d1" or "d2" into the model's DesignType, so the model holds the current choice.
 */
using System;
using System.ComponentModel;
using Lordalia.Portable.Controller;
using Lordalia.Portable.DB;
using Lordalia.Portable.ViewModels;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lordalia.Portable.Pages
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DesignSettingsPage
    {
        FlexiDBController manager;
        public INotifyPropertyChanged Model { get; set; }
        public DesignSettingsPage(DesignSettingsModel model)
        {
            AuditController.AuditLog("Design setting" ,"Opened  Design setting popup " ,manager);
            
                try
                {
                    manager = FlexiDBController.DefaultManager;
                    Model = model;

                    InitializeComponent();
                    // Both click handlers read the model back from BindingContext, so it must
                    // remain the DesignSettingsModel passed in.
                    BindingContext = Model;
                    // Taps on the background do not dismiss the page, so it closes through
                    // ClosePopUp.
                    this.CloseWhenBackgroundIsClicked = false;

                }
                catch (Exception)
                {
                }
           
        }

        private void ClosePopUp(object sender, System.EventArgs e)
        {
            // Removes every popup on the stack, not just this page, and the returned task is not
            // awaited.
            PopupNavigation.PopAllAsync(true);
        }
        
        private void ImageButton1_Clicked(object sender, EventArgs e)
        {
            try
            {
                DesignSettingsModel dm = BindingContext as DesignSettingsModel;

               
                // Green marks the selected design and gray the other; ImageButton2_Clicked swaps
                // the two colours.
                framedesign1.BorderColor = Color.Green;
                framedesign2.BorderColor = Color.Gray;

                dm.DesignType = "d1";

            }
            catch (Exception)
            {
            }
        }

        private void ImageButton2_Clicked(object sender, EventArgs e)
        {
            try
            {
                DesignSettingsModel dm = BindingContext as DesignSettingsModel;
                framedesign2.BorderColor = Color.Green;
                framedesign1.BorderColor = Color.Gray;

                dm.DesignType = "d2";

            }
            catch (Exception)
            {
            }
        }

       
    }
}
