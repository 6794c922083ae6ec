/*
 * Builds the view used for each upcoming booking as a white three-row grid: a date line, a trainer
 * name, and a full-width Cancel button. Every binding path (BookingDateTime, Trainer,
 * ConductionId) resolves against the BindingContext the view receives, so one view can serve any
 * item that exposes those properties. Styles are looked up by key through FindStyle. The grid sits
 * inside an outer stack that adds side padding.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PellaVik.Views
{
    public partial class CryoPage : ContentPage
    {
        /// <summary>
        /// Creates a new, unbound view tree on each call. Its contents appear only once a
        /// BindingContext is supplied.
        /// </summary>
        private View CreateBookingItemView()
        {
            var bookingLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand,
                Padding = new Thickness(10, 0, 10, 0)
            };

            var bookingGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand,
                BackgroundColor = Color.White
            };
            // The two star columns split the width equally, for example 300 into 150 and 150.
            // Every child spans both columns, so the split has no visible effect today.
            bookingGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            bookingGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            // The fixed row heights of 16, 40 and 40 give the grid a total height of 96 units.
            bookingGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(16) });
            bookingGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(40) });
            bookingGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(40) });

            var dateLabel = new Label();
            Grid.SetColumnSpan(dateLabel, 2);
            // The format uses a 12-hour clock with an AM/PM designator, so the label reads like
            // "Mon 05 Mar ... 02:30 PM".
            dateLabel.SetBinding(Label.TextProperty, new Binding("BookingDateTime", stringFormat: "{0:ddd dd MMM yyyy hh:mm tt}"));
            dateLabel.FontSize = 12;
            dateLabel.Style = FindStyle("LabelPtListDateTimeStyle");
            dateLabel.VerticalOptions = LayoutOptions.StartAndExpand;
            // No row or column is set, so the label defaults to row 0, column 0 and spans both
            // columns.
            bookingGrid.Children.Add(dateLabel);

            var trainerRow = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Spacing = 0,
                Orientation = StackOrientation.Horizontal
            };
            Grid.SetColumn(trainerRow, 0);
            Grid.SetRow(trainerRow, 1);
            Grid.SetColumnSpan(trainerRow, 2);

            var trainerColumn = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };

            var trainerLabel = new Label();
            trainerLabel.SetBinding(Label.TextProperty, new Binding("Trainer"));
            trainerLabel.Style = FindStyle("LabelPtListTrainerNameStyle");
            trainerLabel.VerticalOptions = LayoutOptions.Start;

            trainerColumn.Children.Add(trainerLabel);
            trainerRow.Children.Add(trainerColumn);
            bookingGrid.Children.Add(trainerRow);

            var btnBookingCancel = new Button { StyleId = "btnBookingCancel" };
            Grid.SetColumn(btnBookingCancel, 0);
            Grid.SetColumnSpan(btnBookingCancel, 2);
            Grid.SetRow(btnBookingCancel, 2);
            btnBookingCancel.Clicked += btnBookingCancel_Clicked;
            btnBookingCancel.HorizontalOptions = LayoutOptions.FillAndExpand;
            btnBookingCancel.VerticalOptions = LayoutOptions.FillAndExpand;
            btnBookingCancel.Text = "Cancel";
            // No Command is assigned, so the bound ConductionId is carried only on the button's
            // CommandParameter property.
            btnBookingCancel.SetBinding(Button.CommandParameterProperty, new Binding("ConductionId"));
            btnBookingCancel.Style = FindStyle("SlotRoundedButton");
            bookingGrid.Children.Add(btnBookingCancel);

            // The outer stack adds 10 units of left and right padding around the grid.
            bookingLayout.Children.Add(bookingGrid);
            return bookingLayout;
        }
    }
}
