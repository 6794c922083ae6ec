/*
 * Builds the view for one previous class booking in a list: a padded stack holding a white
 * two-column grid with a date line on top and, below it, a class image beside the description and
 * trainer labels. Each label and the image bind by relative path to the item's BookingDateTime,
 * ClassImage, ItemDescription and Trainer properties. Styles are looked up by key through
 * FindStyle, so setting root before LoadDataTemplate lets page resources be found first.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ZXing.Net.Mobile.Forms;

namespace PellaVik.Views
{
    public partial class GxClassPage : ContentPage
    {
        // Definition of load Gx Class List view as DataTemplate
        private sealed class GxClassListTemplate
        {
            /// <summary>
            /// Page whose Resources FindStyle searches first; while null, only application
            /// resources are searched.
            /// </summary>
            internal GxClassPage root;

            /// <summary>
            /// Each call creates new controls, so no view instance is shared between list items.
            /// </summary>
            internal object LoadDataTemplate()
            {
                var stlGxListContainer = new StackLayout { HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.StartAndExpand, Padding = new Thickness(10, 0, 10, 0) };

                var grid = new Grid { HorizontalOptions = LayoutOptions.FillAndExpand, BackgroundColor = Color.White, VerticalOptions = LayoutOptions.StartAndExpand };
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

                // Fixed heights: 16 units for the date line and 90 for the image row, which leaves
                // room for the 80-high image.
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(16, GridUnitType.Absolute) });
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(90, GridUnitType.Absolute) });

                // A locally set FontSize takes precedence over any FontSize setter in the style,
                // whatever the order.
                var lblGxListDateTime = new Label { FontSize = 12, Style = FindStyle("LabelGxListDateTimeStyle"), VerticalOptions = LayoutOptions.StartAndExpand };
                Grid.SetColumnSpan(lblGxListDateTime, 2);
                // hh gives a 12-hour clock with the AM/PM designator from tt; day and month names
                // follow the current culture.
                lblGxListDateTime.SetBinding(Label.TextProperty, new Binding { StringFormat = "{0:ddd dd MMM yyyy hh:mm tt}", Path = "BookingDateTime" });
                grid.Children.Add(lblGxListDateTime);

                var stlGxListLeft = new StackLayout { Orientation = StackOrientation.Horizontal, HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.CenterAndExpand, Spacing = 0 };
                Grid.SetColumn(stlGxListLeft, 0);
                Grid.SetRow(stlGxListLeft, 1);
                // Spanning both columns from column 0 lets this stack fill the whole row.
                Grid.SetColumnSpan(stlGxListLeft, 2);
                var imgClassImage = new Image { Aspect = Aspect.AspectFit, Margin = new Thickness(5, 0, 0, 0), WidthRequest = 100, HeightRequest = 80 };
                imgClassImage.SetBinding(Image.SourceProperty, "ClassImage");
                stlGxListLeft.Children.Add(imgClassImage);

                var stlGxListRight = new StackLayout { Orientation = StackOrientation.Vertical, HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.CenterAndExpand };
                var lblGxListClassDescription = new Label { Style = FindStyle("LabelGxListClassDescriptionStyle"), VerticalOptions = LayoutOptions.Start };
                lblGxListClassDescription.SetBinding(Label.TextProperty, new Binding { Path = "ItemDescription" });
                stlGxListRight.Children.Add(lblGxListClassDescription);
                var lblGxListTrainerName = new Label { Style = FindStyle("LabelGxListTrainerNameStyle"), VerticalOptions = LayoutOptions.Start };
                lblGxListTrainerName.SetBinding(Label.TextProperty, new Binding { Path = "Trainer" });
                stlGxListRight.Children.Add(lblGxListTrainerName);
                // Nesting places the description and trainer to the right of the image.
                stlGxListLeft.Children.Add(stlGxListRight);
                grid.Children.Add(stlGxListLeft);
                stlGxListContainer.Children.Add(grid);
                return stlGxListContainer;
            }

            /// <summary>
            /// The cast throws if the key maps to a non-Style value; a missing key returns null,
            /// leaving default styling.
            /// </summary>
            private Style FindStyle(string key)
            {
                object value;
                if (root != null && root.Resources != null && root.Resources.TryGetValue(key, out value))
                    return (Style)value;
                if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                    return (Style)value;
                return null;
            }
        }
    }
}
