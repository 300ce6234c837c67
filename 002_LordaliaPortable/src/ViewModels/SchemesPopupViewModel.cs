/*
 * Holds the promotion list shown in the schemes popup; the list passed to the constructor becomes
 * the bindable SchemesItemSource.
 */
using Lordalia.Portable.Controller;
using System;
using System.Collections.Generic;

namespace Lordalia.Portable.ViewModels
{
    public class SchemesPopupViewModel : ViewModelBase
    {
        List<PromoData> schemesItemSource;
        public List<PromoData> SchemesItemSource
        {
            get
            {
                return schemesItemSource;
            }
            set
            {
                // A change is announced only when a different list reference is assigned; edits
                // made inside the same list are not announced.
                if (schemesItemSource != value)
                {
                    schemesItemSource = value;
                    OnPropertyChanged("SchemesItemSource");
                }
            }
        }

        public SchemesPopupViewModel(List<PromoData> ShemesPromoData)
        {
            try
            {
                this.SchemesItemSource = ShemesPromoData;
            }
            catch (Exception ex)
            {
                AuditController.AuditLog("Lordalia SchemesPopup", "Exception at SchemesPopupViewModel with error msg : " + ex.Message, null);

            }
        }
    }
}
