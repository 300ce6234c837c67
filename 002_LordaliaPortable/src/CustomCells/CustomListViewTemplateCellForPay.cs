/*
 * Binds a PaymentModeResponse to a list cell: it finds the first cached image and the first label
 * in the cell's visual tree and sets them to the item's FontIcon and Name. The cell carries its
 * own reflection-based VisualTreeHelper, which walks Children and Content properties to collect
 * elements of a requested type. Exceptions during binding are caught, and the base call is then
 * skipped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using FFImageLoading.Forms;
using Lordalia.Portable.Response;
using Telerik.XamarinForms.DataControls.ListView;
using Xamarin.Forms;

namespace Lordalia.Portable.CustomCells
{
    public class CustomListViewTemplateCellForPay : ListViewTemplateCell
    {
        CachedImage cachedImage;
        Label nameLabel;
        public CustomListViewTemplateCellForPay()
        {

        }


        protected override void OnBindingContextChanged()
        {

            try
            {
                if (BindingContext is PaymentModeResponse item)
                {
                    // [0] is the first image the walker records. Descendants are added before
                    // their containers, so this is the deepest image on the first branch.
                    var allImages = VisualTreeHelper.FindVisualChildren<CachedImage>(this.View, this.View);
                    if (allImages.Count > 0)
                    {
                        cachedImage = allImages[0];
                    }

                    var allLabels = VisualTreeHelper.FindVisualChildren<Label>(this.View, this.View);
                    if (allLabels.Count > 0)
                    {
                        nameLabel = allLabels[0];
                    }

                    // Neither control is changed unless both have been found at some binding of
                    // this cell.
                    if (cachedImage != null && nameLabel != null)
                    {
                        cachedImage.Source = item.FontIcon;
                        nameLabel.Text = item.Name;
                    }
                }
                base.OnBindingContextChanged();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Performs the same search as the helper nested in CustomListViewTemplateCell. It is
        /// depth-first, lists each child's matching descendants before the child, and never
        /// includes the starting element.
        /// </summary>
        public static class VisualTreeHelper
        {
            public static List<T> FindVisualChildren<T>(VisualElement parentElement, VisualElement whereSearch, string containsStringName = default(string), List<T> result = default(List<T>))
            {
                // One list is shared by all recursive calls; callers that pass none get a new
                // list.
                result = result ?? new List<T>();

                try
                {
                    var childProperties = whereSearch.GetType().GetRuntimeProperties();
                    var childPropertyContent = childProperties.FirstOrDefault(w => w.Name == "Content");
                    var childPropertyChildren = childProperties.FirstOrDefault(w => w.Name == "Children");

                    // An element without Children is searched only through its Content value, and
                    // only if that value is a VisualElement.
                    if (childPropertyChildren == null)
                    {
                        if (childPropertyContent != null)
                        {
                            var child = childPropertyContent.GetValue(whereSearch) as VisualElement;

                            if (child != null)
                            {
                                FindVisualChildren<T>(parentElement, child, containsStringName, result);
                            }
                        }
                        return result;
                    }

                    // If Children is not an IEnumerable<object>, the null makes the foreach throw,
                    // and the catch returns the partial list.
                    foreach (var child in childPropertyChildren.GetValue(whereSearch) as IEnumerable<object>)
                    {
                        if (child is VisualElement)
                        {
                            FindVisualChildren<T>(parentElement, child as VisualElement, containsStringName, result);
                        }

                        if (child is T)
                        {
                            // The optional filter keeps a match only when a field of parentElement
                            // references this exact child and that field's name contains the
                            // filter text in any letter case.
                            if (!string.IsNullOrEmpty(containsStringName))
                            {
                                bool found = false;
                                foreach (var field in parentElement.GetType().GetRuntimeFields().Where(w => w.Name.ToLower().Contains(containsStringName.ToLower())).ToList())
                                {
                                    var value = field.GetValue(parentElement);

                                    if (value is T)
                                    {
                                        if (value == child)
                                        {
                                            found = true;
                                            break;
                                        }
                                    }
                                }
                                if (!found)
                                {
                                    continue;
                                }
                            }

                            var newResult = (T)child;
                            result.Add(newResult);
                        }
                    }

                    return result;

                }
                catch
                {
                    return result;
                }
            }
        }
    }
}
