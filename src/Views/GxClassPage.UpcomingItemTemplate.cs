/*
 * Builds in code the row template for a list of upcoming bookings. Each row is a padded white grid
 * with a date header, a class image beside description and trainer text, and a full-width cancel
 * button. Displayed values come from bindings to each item's BookingDateTime, ClassImage,
 * ItemDescription, Trainer and ConductionId properties. Clicks go to btnBookingCancel_Clicked.
 * Styles are resolved by key through FindStyle, from page resources first and then application
 * resources.
 */
namespace PellaVik.Views
{
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    public partial class GxClassPage : ContentPage
    {
        private DataTemplate CreateBookingItemTemplate()
        {
            // The factory lambda runs for each realized item, so every row gets its own controls
            // and its bindings resolve against that row's BindingContext.
            return new DataTemplate(() =>
            {
                var itemLayout = new StackLayout
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    Padding = new Thickness(10, 0, 10, 0)
                };

                var itemGrid = new Grid
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    BackgroundColor = Color.White
                };
                // Two equal star columns split the width evenly, and the three rows are fixed at
                // 16, 90 and 50 units, so row heights do not grow with long text.
                itemGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                itemGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                itemGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(16) });
                itemGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(90) });
                itemGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(50) });

                var dateLabel = new Label();
                // With no row set, the label sits in row 0 and spans both columns as a header; the
                // format uses a 12-hour clock with an AM/PM designator.
                Grid.SetColumnSpan(dateLabel, 2);
                dateLabel.SetBinding(Label.TextProperty, "BookingDateTime", stringFormat: "{0:ddd dd MMM yyyy hh:mm tt}");
                dateLabel.FontSize = 12;
                // FindStyle can return null, which leaves the label with its default appearance.
                dateLabel.Style = FindStyle("LabelGxListDateTimeStyle");
                dateLabel.VerticalOptions = LayoutOptions.StartAndExpand;
                itemGrid.Children.Add(dateLabel);

                var classLayout = new StackLayout
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    Spacing = 0,
                    Orientation = StackOrientation.Horizontal
                };
                // Places the image and text block in the 90-unit middle row across the full width.
                Grid.SetColumn(classLayout, 0);
                Grid.SetRow(classLayout, 1);
                Grid.SetColumnSpan(classLayout, 2);

                // AspectFit keeps the image's proportions inside the 100 by 80 request, so wide
                // images letterbox rather than crop.
                var classImage = new Image
                {
                    Aspect = Aspect.AspectFit,
                    Margin = new Thickness(5, 0, 0, 0),
                    WidthRequest = 100,
                    HeightRequest = 80
                };
                classImage.SetBinding(Image.SourceProperty, "ClassImage");
                classLayout.Children.Add(classImage);

                var detailsLayout = new StackLayout
                {
                    Orientation = StackOrientation.Vertical,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand
                };

                var descriptionLabel = new Label();
                descriptionLabel.SetBinding(Label.TextProperty, "ItemDescription");
                descriptionLabel.Style = FindStyle("LabelGxListClassDescriptionStyle");
                descriptionLabel.VerticalOptions = LayoutOptions.Start;
                detailsLayout.Children.Add(descriptionLabel);

                var trainerLabel = new Label();
                trainerLabel.SetBinding(Label.TextProperty, "Trainer");
                trainerLabel.Style = FindStyle("LabelGxListTrainerNameStyle");
                trainerLabel.VerticalOptions = LayoutOptions.Start;
                detailsLayout.Children.Add(trainerLabel);

                classLayout.Children.Add(detailsLayout);
                itemGrid.Children.Add(classLayout);

                var cancelButton = new Button();
                Grid.SetColumn(cancelButton, 0);
                Grid.SetColumnSpan(cancelButton, 2);
                Grid.SetRow(cancelButton, 2);
                // A handler is attached on every row, and binding ConductionId to CommandParameter
                // gives each button a per-row value that can be read from the sender.
                cancelButton.Clicked += btnBookingCancel_Clicked;
                cancelButton.HorizontalOptions = LayoutOptions.FillAndExpand;
                cancelButton.VerticalOptions = LayoutOptions.FillAndExpand;
                // The button text is a fixed value shared by all rows, not a binding.
                cancelButton.Text = CancelButtonText;
                cancelButton.SetBinding(Button.CommandParameterProperty, "ConductionId");
                cancelButton.Style = FindStyle("SlotRoundedButton");
                itemGrid.Children.Add(cancelButton);

                itemLayout.Children.Add(itemGrid);
                return itemLayout;
            });
        }

        /// <summary>
        /// Looks up a style by key, with page resources shadowing application resources. It returns
        /// null when neither dictionary has the key, or when the found value is not a Style because
        /// of the as cast.
        /// </summary>
        private Style FindStyle(string key)
        {
            object value;
            if (Resources != null && Resources.TryGetValue(key, out value))
            {
                return value as Style;
            }

            // Both Application.Current and its Resources are null-checked, so the lookup degrades
            // to null instead of throwing.
            if (Application.Current != null && Application.Current.Resources != null
                && Application.Current.Resources.TryGetValue(key, out value))
            {
                return value as Style;
            }

            return null;
        }
    }
}
