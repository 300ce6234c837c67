/*
 * Holds the customer form's values as bindable properties. CustomerViewModel inherits them and
 * reads them to build the local and server customer records. Every setter raises PropertyChanged
 * on each assignment, except EmailId's, which raises only when the value differs.
 */
using System;

namespace Lordalia.Portable.ViewModels
{
    /// <summary>
    /// The customer form's fields, as CustomerPage binds and its handlers read them.
    /// </summary>
    public class CustomerMasterVM : ViewModelBase
    {
        /// <summary>
        /// All text fields start null, and CustomerViewModel copies them into the records as they
        /// are, null included.
        /// </summary>
        string mobileNo, emailId, firstName, lastName, cardNo, address1, address2, country, state, city, postalCode, contactNo2, contactNo3, moreLesstext;
        /// <summary>
        /// A new customer starts active and without loyalty status, with the extra fields hidden.
        /// </summary>
        bool boolCustomerActive = true, loyaltyStatus, moreFiledsVisble;
        /// <summary>
        /// The birth date defaults to one year before the moment this model is created, not to an
        /// empty value, so CustomerViewModel saves that date as "yyyy-MM-dd" even when the field is
        /// left untouched.
        /// </summary>
        DateTime dOB = DateTime.Now.AddYears(-1);

        /// <summary>
        /// Text length at which the handlers fold the more fields: "20" folded, "40" shown.
        /// </summary>
        public string _charactersValue = "20";

        /// <summary>
        /// Raises PropertyChanged even when set to its current value, as do all setters here except
        /// EmailId's.
        /// </summary>
        public string MobileNo { get { return mobileNo; } set { mobileNo = value; OnPropertyChanged("MobileNo"); } }
        // An unchanged value raises nothing, so CustomerPage's e-mail check, which clears EmailId from its
        // PropertyChanged while the entry still holds the bad text, ends.
        public string EmailId { get { return emailId; } set { if (emailId != value) { emailId = value; OnPropertyChanged("EmailId"); } } }
        public string FirstName { get { return firstName; } set { firstName = value; OnPropertyChanged("FirstName"); } }
        public string LastName { get { return lastName; } set { lastName = value; OnPropertyChanged("LastName"); } }
        public string CardNo { get { return cardNo; } set { cardNo = value; OnPropertyChanged("CardNo"); } }
        public string Address1 { get { return address1; } set { address1 = value; OnPropertyChanged("Address1"); } }
        public string Address2 { get { return address2; } set { address2 = value; OnPropertyChanged("Address2"); } }
        public string Country { get { return country; } set { country = value; OnPropertyChanged("Country"); } }
        public string State { get { return state; } set { state = value; OnPropertyChanged("State"); } }
        public string City { get { return city; } set { city = value; OnPropertyChanged("City"); } }
        public string PostalCode { get { return postalCode; } set { postalCode = value; OnPropertyChanged("PostalCode"); } }
        public string ContactNo2 { get { return contactNo2; } set { contactNo2 = value; OnPropertyChanged("ContactNo2"); } }
        public string ContactNo3 { get { return contactNo3; } set { contactNo3 = value; OnPropertyChanged("ContactNo3"); } }
        public bool BoolCustomerActive { get { return boolCustomerActive; } set { boolCustomerActive = value; OnPropertyChanged("BoolCustomerActive"); } }
        public bool LoyaltyStatus { get { return loyaltyStatus; } set { loyaltyStatus = value; OnPropertyChanged("LoyaltyStatus"); } }
        public DateTime DOB { get { return dOB; } set { dOB = value; OnPropertyChanged("DOB"); } }
        /// <summary>
        /// A stored flag and label only; nothing in these view models changes them.
        /// </summary>
        public bool MoreFiledsVisble { get { return moreFiledsVisble; } set { moreFiledsVisble = value; OnPropertyChanged("MoreFiledsVisble"); } }
        public string MoreLesstext { get { return moreLesstext; } set { moreLesstext = value; OnPropertyChanged("MoreLesstext"); } }
    }
}
