/*
 * Builds in code the row template for a list of bookings. Each row shows the booking's date and
 * time on a short top row and the trainer's name beneath, in a white two-column grid with side
 * padding. Styles are looked up by key through FindStyle, and text comes from bindings to each
 * item's properties.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PellaVik.Views {
    public partial class GroupTrainingPage : ContentPage {

        private DataTemplate CreateBookingItemTemplate() {
            // The factory runs for every row the list creates, so each row gets its own controls;
            // a single shared set could not sit in several parents at once.
            return new DataTemplate(() => {
                var dateLabel = new Label {
                    FontSize = 12,
                    Style = FindStyle("LabelPtListDateTimeStyle"),
                    VerticalOptions = LayoutOptions.StartAndExpand
                };
                Grid.SetColumnSpan(dateLabel, 2);
                // The hh specifier is 12-hour and tt adds the AM/PM designator, so a 14:05 booking
                // shows its time as 02:05 PM.
                dateLabel.SetBinding(Label.TextProperty, "BookingDateTime", stringFormat: "{0:ddd dd MMM yyyy hh:mm tt}");

                var trainerLabel = new Label {
                    Style = FindStyle("LabelPtListTrainerNameStyle"),
                    VerticalOptions = LayoutOptions.Start
                };
                trainerLabel.SetBinding(Label.TextProperty, "Trainer");

                var trainerStack = new StackLayout {
                    Orientation = StackOrientation.Vertical,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand
                };
                trainerStack.Children.Add(trainerLabel);

                var detailStack = new StackLayout {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    Spacing = 0,
                    Orientation = StackOrientation.Horizontal
                };
                // Row 1 with a span of 2 puts the trainer details under the date, across both
                // equal star columns.
                Grid.SetColumn(detailStack, 0);
                Grid.SetRow(detailStack, 1);
                Grid.SetColumnSpan(detailStack, 2);
                detailStack.Children.Add(trainerStack);

                var grid = new Grid {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    BackgroundColor = Color.White
                };
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                // The fixed heights of 16 and 40 give each row 56 units before padding.
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(16) });
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(40) });
                grid.Children.Add(dateLabel);
                grid.Children.Add(detailStack);

                // Padding is 10 on the left and right only, with none above or below.
                var container = new StackLayout {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    Padding = new Thickness(10, 0, 10, 0)
                };
                container.Children.Add(grid);
                return container;
            });
        }
    }
}
