/*
 * Builds the row template for a list of previous massage bookings. The template's factory creates
 * a white two-column grid. Its top row holds the booking date. Its second row holds the trainer
 * name inside nested stacks, and the whole grid sits in a horizontally padded stack. Label styles
 * are looked up by key in the page resources first, then in the application resources.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PellaVik.Views
{
    public partial class MassagePage : ContentPage
    {
        private DataTemplate CreateMassageTemplate()
        {
            // Passing a factory delegate makes the template build a fresh set of views for each
            // item, and the bindings resolve against that item's binding context.
            return new DataTemplate(CreateMassageItemView);
        }

        private View CreateMassageItemView()
        {
            var grid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand,
                BackgroundColor = Color.White
            };
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            // Row heights are fixed at 16 and 40 units rather than sized to their content.
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(16) });
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(40) });

            var dateLabel = new Label
            {
                FontSize = 12,
                Style = FindStyle("LabelPtListDateTimeStyle"),
                VerticalOptions = LayoutOptions.StartAndExpand
            };
            // With no row or column set, the label sits at row 0, column 0, and the span stretches
            // it across both columns.
            Grid.SetColumnSpan(dateLabel, 2);
            // hh gives a 12-hour clock with tt supplying AM/PM, and ddd and MMM give abbreviated
            // day and month names under the current culture.
            dateLabel.SetBinding(Label.TextProperty, new Binding("BookingDateTime", stringFormat: "{0:ddd dd MMM yyyy hh:mm tt}"));
            grid.Children.Add(dateLabel);

            var trainerLabel = new Label
            {
                Style = FindStyle("LabelPtListTrainerNameStyle"),
                VerticalOptions = LayoutOptions.Start
            };
            trainerLabel.SetBinding(Label.TextProperty, new Binding("Trainer"));

            var trainerStack = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            trainerStack.Children.Add(trainerLabel);

            var rowStack = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Spacing = 0,
                Orientation = StackOrientation.Horizontal
            };
            Grid.SetColumn(rowStack, 0);
            Grid.SetRow(rowStack, 1);
            Grid.SetColumnSpan(rowStack, 2);
            rowStack.Children.Add(trainerStack);
            grid.Children.Add(rowStack);

            var root = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand,
                Padding = new Thickness(10, 0, 10, 0)
            };
            root.Children.Add(grid);
            return root;
        }

        private Style FindStyle(string key)
        {
            // Checking page resources first lets a page-level style override an application style
            // with the same key.
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                // A value found under the key that is not a Style yields null here, without
                // checking application resources.
                return value as Style;
            }
            if (Application.Current != null && Application.Current.Resources != null
                && Application.Current.Resources.TryGetValue(key, out value))
            {
                return value as Style;
            }
            // A null Style leaves the label with its default appearance.
            return null;
        }
    }
}
