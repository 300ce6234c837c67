/*
 * Fills a Telerik list cell for an SKUDetailsLocal item. It finds the cell's labels, grids and
 * cached image with a reflection-based walk of the visual tree rather than by name. The image path
 * decides whether the image grid or the text grid is shown. App.CurrentLanguage decides whether
 * both name labels show the short name or the localized description. Any exception during binding
 * is caught, which also skips the base call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using FFImageLoading.Forms;
using Lordalia.Portable.SqliteModel;
using Telerik.XamarinForms.DataControls.ListView;
using Xamarin.Forms;

namespace Lordalia.Portable.CustomCells
{
    public class CustomListViewTemplateCell : ListViewTemplateCell
    {
        /// <summary>
        /// Control references are refreshed on each binding, but cachedImage keeps its earlier
        /// value when a later search finds no image.
        /// </summary>
        CachedImage cachedImage;
        Label nameLabel;
        Label NameLabel2;
        Grid gridImage, gridLabel;
        public CustomListViewTemplateCell()
        {
        }

        protected override void OnBindingContextChanged()
        {

            try
            {
                // Items of any other type go straight to the base call.
                if (BindingContext is SKUDetailsLocal item)
                {
                    // The template needs at least two labels and two grids. With exactly one, the
                    // [1] index throws and the catch ends the method.
                    var allLabels = VisualTreeHelper.FindVisualChildren<Label>(this.View, this.View);
                    var allGrids = VisualTreeHelper.FindVisualChildren<Grid>(this.View, this.View);
                    if (allLabels.Count > 0)
                    {
                        nameLabel = allLabels[0];
                        NameLabel2 = allLabels[1];
                    }
                    if (allGrids.Count > 0)
                    {
                        // Order comes from the walker, which lists nested grids before their
                        // container. For a root with children gA (holding gC) and gB, the list is
                        // gC, gA, gB.
                        gridImage = allGrids[0];
                        gridLabel = allGrids[1];
                    }

                    // A blank path, or one without "noimage", shows the image grid; only a path
                    // containing "noimage" switches to the text grid. For a blank path the image
                    // source becomes an empty string.
                    if (string.IsNullOrWhiteSpace(item.ImagePath) || !item.ImagePath.Contains("noimage"))
                    {
                        var allImages = VisualTreeHelper.FindVisualChildren<CachedImage>(this.View, this.View);
                        if (allImages.Count > 0)
                        {
                            cachedImage = allImages[0];
                        }
                        gridImage.IsVisible = true;
                        gridLabel.IsVisible = false;
                        if (cachedImage != null)
                        {
                            cachedImage.Source = string.IsNullOrWhiteSpace(item.ImagePath) ? "" : item.ImagePath;
                        }
                    }
                    else
                    {
                        gridImage.IsVisible = false;
                        gridLabel.IsVisible = true;
                    }
                    // "en" in any letter case selects SkuShortName, and any other language uses
                    // ItemDescLanguage. A blank value gives an empty label.
                    if (App.CurrentLanguage.ToLower() == "en")
                    {
                        nameLabel.Text = string.IsNullOrWhiteSpace(item.SkuShortName) ? "" : item.SkuShortName;
                        NameLabel2.Text = string.IsNullOrWhiteSpace(item.SkuShortName) ? "" : item.SkuShortName;
                    }
                    else
                    {
                        nameLabel.Text = string.IsNullOrWhiteSpace(item.ItemDescLanguage) ? "" : item.ItemDescLanguage;
                        NameLabel2.Text = string.IsNullOrWhiteSpace(item.ItemDescLanguage) ? "" : item.ItemDescLanguage;
                    }
                }
                base.OnBindingContextChanged();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Collects descendants of type T by reflection. For an element with a Children property,
        /// each child is searched recursively and then added if it is a T. An element with only a
        /// Content property is searched through that single child. The starting element itself is
        /// never added.
        /// </summary>
        public static class VisualTreeHelper
        {
            public static List<T> FindVisualChildren<T>(VisualElement parentElement, VisualElement whereSearch, string containsStringName = default(string), List<T> result = default(List<T>))
            {
                // The same list is passed down every recursive call, so every level appends to one
                // result.
                result = result ?? new List<T>();

                try
                {
                    var childProperties = whereSearch.GetType().GetRuntimeProperties();
                    var childPropertyContent = childProperties.FirstOrDefault(w => w.Name == "Content");
                    var childPropertyChildren = childProperties.FirstOrDefault(w => w.Name == "Children");

                    // Elements with neither property are leaves and add nothing.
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

                    // If Children is not an IEnumerable<object>, this gives null and the foreach
                    // throws. The catch then returns what has been gathered so far.
                    foreach (var child in childPropertyChildren.GetValue(whereSearch) as IEnumerable<object>)
                    {
                        if (child is VisualElement)
                        {
                            // Because the recursion comes before the add below, a child's
                            // descendants are listed ahead of the child itself.
                            FindVisualChildren<T>(parentElement, child as VisualElement, containsStringName, result);
                        }

                        if (child is T)
                        {
                            // With a name filter, a match is kept only if some field of
                            // parentElement holds this same instance and that field's name
                            // contains the filter text, ignoring case.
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
