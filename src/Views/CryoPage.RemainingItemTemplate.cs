/*
 * Builds a list-row template in which each item becomes a padded white grid. The grid has a
 * stretching text column bound to the item's Trainer value and a fixed-width Book button whose
 * CommandParameter carries the item's ConductionId. Styles are fetched by key through FindStyle,
 * which checks page resources before application resources.
 */
namespace PellaVik.Views
{
    using System;
    using System.ComponentModel;
    using System.Net.Http;
    using Newtonsoft.Json;
    using PellaVik.Models;
    using Xamarin.Essentials;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    public partial class CryoPage : ContentPage
    {
        private DataTemplate CreateBookSlotTemplate()
        {
            // The factory runs once for each row the list creates, so every row gets its own views
            // and its bindings resolve against that row's BindingContext.
            return new DataTemplate(() =>
            {
                StackLayout container = new StackLayout
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    Padding = new Thickness(10, 0, 10, 0)
                };

                Grid grid = new Grid
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    BackgroundColor = Color.White
                };
                // The star column takes whatever width the fixed column leaves. For example, a
                // 360-wide row minus 20 of padding leaves 340, so the text gets 220.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(120) });
                // A single fixed 40-high row, so long trainer text cannot grow the cell.
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(40) });

                StackLayout infoLayout = new StackLayout
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    Spacing = 0,
                    Orientation = StackOrientation.Vertical
                };
                Grid.SetColumn(infoLayout, 0);
                Grid.SetRow(infoLayout, 0);

                StackLayout trainerLayout = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand
                };

                Label lblTrainer = new Label();
                lblTrainer.SetBinding(Label.TextProperty, "Trainer");
                lblTrainer.Style = FindStyle("LabelPtListTrainerNameStyle");
                lblTrainer.VerticalOptions = LayoutOptions.Start;

                trainerLayout.Children.Add(lblTrainer);
                infoLayout.Children.Add(trainerLayout);
                grid.Children.Add(infoLayout);

                Button btnBookPT = new Button
                {
                    StyleId = "btnBookPT"
                };
                Grid.SetColumn(btnBookPT, 1);
                Grid.SetRow(btnBookPT, 0);
                // Every row attaches the same handler, so the bound CommandParameter is what tells
                // rows apart.
                btnBookPT.Clicked += btnBookPT_Clicked;
                btnBookPT.HorizontalOptions = LayoutOptions.EndAndExpand;
                btnBookPT.VerticalOptions = LayoutOptions.FillAndExpand;
                // Matches the 120 column width set above.
                btnBookPT.WidthRequest = 120;
                btnBookPT.Text = "Book";
                btnBookPT.SetBinding(Button.CommandParameterProperty, "ConductionId");
                btnBookPT.Style = FindStyle("SlotRoundedButton");

                grid.Children.Add(btnBookPT);
                container.Children.Add(grid);
                return container;
            });
        }

        private Style FindStyle(string key)
        {
            object value;
            // Page resources are checked first, so a page-level style overrides an application
            // style with the same key.
            if (Resources != null && Resources.TryGetValue(key, out value))
            {
                // A key that holds a non-Style value yields null here, without falling through to
                // application resources.
                return value as Style;
            }
            if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
            {
                return value as Style;
            }
            // Callers assign this directly, so a missing key leaves the control unstyled instead
            // of throwing.
            return null;
        }
    }
}
