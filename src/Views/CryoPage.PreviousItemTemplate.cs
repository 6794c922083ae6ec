/*
 * Builds the row template for a booking list. Each item becomes a padded stack holding a white
 * two-column grid: the booking date and time sit in a 16-unit top row, and the trainer name sits
 * in a 40-unit bottom row. Text comes from bindings on the item's BookingDateTime and Trainer
 * properties.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PellaVik.Views
{
    public partial class CryoPage : ContentPage
    {
        private DataTemplate CreateBookingItemTemplate()
        {
            // The factory runs once for each item the list displays, so every row gets its own
            // controls. A single shared view could not be parented by several rows.
            return new DataTemplate(() =>
            {
                var container = new StackLayout
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    Padding = new Thickness(10, 0, 10, 0)
                };

                var grid = new Grid
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    BackgroundColor = Color.White
                };
                // Two equal star columns split the width in half. Both children span the two
                // columns, so the split does not affect their placement.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                // The fixed heights of 16 and 40 keep every row the same size whatever the bound
                // text.
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(16) });
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(40) });

                var dateLabel = new Label
                {
                    FontSize = 12,
                    Style = FindStyle("LabelPtListDateTimeStyle"),
                    VerticalOptions = LayoutOptions.StartAndExpand
                };
                // No row is set, so the label defaults to row 0, column 0, and spans both columns.
                Grid.SetColumnSpan(dateLabel, 2);
                // hh with tt gives a 12-hour clock, so 14:05 displays as 02:05 PM.
                dateLabel.SetBinding(Label.TextProperty, new Binding("BookingDateTime", stringFormat: "{0:ddd dd MMM yyyy hh:mm tt}"));
                grid.Children.Add(dateLabel);

                var detailLayout = new StackLayout
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    Spacing = 0,
                    Orientation = StackOrientation.Horizontal
                };
                // Column 0 with a span of 2 makes the trainer details fill row 1.
                Grid.SetColumn(detailLayout, 0);
                Grid.SetRow(detailLayout, 1);
                Grid.SetColumnSpan(detailLayout, 2);

                var trainerLayout = new StackLayout
                {
                    Orientation = StackOrientation.Vertical,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand
                };

                var trainerLabel = new Label
                {
                    Style = FindStyle("LabelPtListTrainerNameStyle"),
                    VerticalOptions = LayoutOptions.Start
                };
                trainerLabel.SetBinding(Label.TextProperty, new Binding("Trainer"));

                trainerLayout.Children.Add(trainerLabel);
                detailLayout.Children.Add(trainerLayout);
                grid.Children.Add(detailLayout);
                container.Children.Add(grid);

                return container;
            });
        }
    }
}
