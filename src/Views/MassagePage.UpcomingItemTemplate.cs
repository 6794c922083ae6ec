/*
 * Builds the view for one upcoming booking as a padded white grid whose labels and button take
 * their values from the bound item. Row 0 holds the booking date and time, row 1 the trainer name
 * and row 2 a cancel button wired to btnBookingCancel_Clicked. Each call creates new controls, so
 * every list entry gets its own set.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PellaVik.Views
{
	public partial class MassagePage : ContentPage
	{

        View CreateBookingItemView()
        {
            var lblBookingDateTime = new Label
            {
                FontSize = 12,
                Style = FindStyle("LabelPtListDateTimeStyle"),
                VerticalOptions = LayoutOptions.StartAndExpand
            };
            // Row and column default to 0, so this spans the top row across both columns.
            Grid.SetColumnSpan(lblBookingDateTime, 2);
            // The format uses a 12-hour clock with an AM/PM marker, so a 14:05 booking shows its
            // time as 02:05 PM.
            lblBookingDateTime.SetBinding(Label.TextProperty, new Binding("BookingDateTime", stringFormat: "{0:ddd dd MMM yyyy hh:mm tt}"));

            var lblTrainer = new Label
            {
                Style = FindStyle("LabelPtListTrainerNameStyle"),
                VerticalOptions = LayoutOptions.Start
            };
            lblTrainer.SetBinding(Label.TextProperty, "Trainer");

            var trainerStack = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            trainerStack.Children.Add(lblTrainer);

            var detailStack = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Spacing = 0,
                Orientation = StackOrientation.Horizontal
            };
            // Places the trainer details in the middle row across both columns.
            Grid.SetColumn(detailStack, 0);
            Grid.SetRow(detailStack, 1);
            Grid.SetColumnSpan(detailStack, 2);
            detailStack.Children.Add(trainerStack);

            var btnBookingCancel = new Button
            {
                StyleId = "btnBookingCancel",
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Text = "Cancel",
                Style = FindStyle("SlotRoundedButton")
            };
            Grid.SetColumn(btnBookingCancel, 0);
            Grid.SetColumnSpan(btnBookingCancel, 2);
            Grid.SetRow(btnBookingCancel, 2);
            btnBookingCancel.Clicked += btnBookingCancel_Clicked;
            // The cancel button's command parameter is bound to the item's ConductionId, so the
            // button that raises Clicked carries that item's ID.
            btnBookingCancel.SetBinding(Button.CommandParameterProperty, "ConductionId");

            // Every child spans both equal star columns, so the two columns act as one. The fixed
            // rows of 16, 40 and 40 units keep each entry the same height.
            var grid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand,
                BackgroundColor = Color.White,
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Star }
                },
                RowDefinitions =
                {
                    new RowDefinition { Height = 16 },
                    new RowDefinition { Height = 40 },
                    new RowDefinition { Height = 40 }
                }
            };
            grid.Children.Add(lblBookingDateTime);
            grid.Children.Add(detailStack);
            grid.Children.Add(btnBookingCancel);

            // The 10-unit side padding insets the white grid from the list edges.
            var container = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand,
                Padding = new Thickness(10, 0, 10, 0)
            };
            container.Children.Add(grid);

            return container;
        }
    }
}
