/*
 * Builds the item list for one department tab. The constructor asks the local database controller
 * for SKU rows at the user's location. It keeps the rows whose category and department match the
 * arguments, ignoring case and surrounding spaces, and publishes them through Items. A small
 * extension wraps any sequence in an ObservableCollection.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Collections.Generic;
using System.Collections;
using Lordalia.Portable.DB;
using Lordalia.Portable.SqliteModel;

namespace  Lordalia.Portable.ViewModels
{
    public static class Extensions
    {
        public static ObservableCollection<T> ToObservableCollection<T>(this IEnumerable<T> col)
        {
            // Enumerates the sequence once into a new collection. Later changes to the source are
            // not reflected.
            return new ObservableCollection<T>(col);
        }
    }
    public class CartViewModel : ViewModelBase
    {
     
     
        private string tabTitle;
        public string TabTitle
            {
            get
            {
                return tabTitle;
            }
            set
            {
                if (tabTitle != value)
                {
                    tabTitle = value;
                    OnPropertyChanged("TabTitle");
                }
            }
        }
        private SKUDetailsLocal selectedDataItem;
        public SKUDetailsLocal SelectedDataItem
        {
            get
            {
                return null;
            }
            // A null assignment is ignored, so the previous selection is kept.
            set
            {
                if (value != null)
                    selectedDataItem = value;
            }
        }

        public ObservableCollection<SKUDetailsLocal> _items;

        public ObservableCollection<SKUDetailsLocal> Items
        {          
            get { return _items; }
            set
            {               
                _items = value;
                OnPropertyChanged("Items");
            }
        }
      
        public CartViewModel(string strCategory,string strDeptTitle)
        {

            // A null strDeptTitle throws NullReferenceException here.
            TabTitle = strDeptTitle.ToUpper();

            // For example, " Dairy " matches "dairy". A row with a null category or department
            // throws during filtering.
            var filtered = FlexiLocalDBController.Instance.GetSKUFullCartLocal(FlexiLocalDBController.UserInfo.LocCode).Where(a => a.category.ToLower().Trim() == strCategory.ToLower().Trim() && a.Department.ToLower().Trim() == strDeptTitle.ToLower().Trim()).ToObservableCollection();
            Items = filtered;

        }
       

    }
}
