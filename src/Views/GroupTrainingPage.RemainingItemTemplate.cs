/*
 * Builds the row template for a list of trainer slots: each row shows the bound trainer name on
 * the left and a fixed-width "Book" button on the right. The button takes the item's ConductionId
 * as its command parameter, and its clicks go to btnBookPT_Clicked. FindStyle resolves named
 * styles for these controls, checking the page's own resources before the application's.
 */
using ZXing.Net.Mobile.Forms;
using Xamarin.Forms.Shapes;
using Xamarin.Forms;
using Newtonsoft.Json;
using System.Web;
using PellaVik.Models;
using System.Net.Http;
using Xamarin.Essentials;
using Xamarin.Forms.Xaml;

namespace PellaVik.Views
{
    public partial class GroupTrainingPage : ContentPage
    {
        /// <summary>
        /// Each time the list needs a row, the factory builds a new control tree. Bindings on that
        /// tree resolve against that row's item through its Trainer and ConductionId properties.
        /// </summary>
        private DataTemplate CreateTrainerSlotTemplate()
        {
            return new DataTemplate(() =>
            {
                var lblTrainer = new Label
                {
                    VerticalOptions = LayoutOptions.Start,
                    Style = FindStyle("LabelPtListTrainerNameStyle")
                };
                lblTrainer.SetBinding(Label.TextProperty, "Trainer");

                var trainerStack = new StackLayout
                {
                    Orientation = StackOrientation.Vertical,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand
                };
                trainerStack.Children.Add(lblTrainer);

                var infoStack = new StackLayout
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    Spacing = 0,
                    Orientation = StackOrientation.Horizontal
                };
                infoStack.Children.Add(trainerStack);

                var btnBookPT = new Button
                {
                    StyleId = "btnBookPT",
                    HorizontalOptions = LayoutOptions.EndAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    WidthRequest = 120,
                    Text = "Book",
                    Style = FindStyle("SlotRoundedButton")
                };
                // ConductionId is the only per-item value the button carries, and it is exposed
                // through CommandParameter.
                btnBookPT.SetBinding(Button.CommandParameterProperty, "ConductionId");
                btnBookPT.Clicked += btnBookPT_Clicked;

                var grid = new Grid
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    BackgroundColor = Color.White
                };
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                // The 120-unit column matches the button's WidthRequest of 120, and the star
                // column gives all remaining width to the trainer info.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(120) });
                // A single row with a fixed height of 40 units holds both the info stack and the
                // button.
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(40) });
                grid.Children.Add(infoStack, 0, 0);
                grid.Children.Add(btnBookPT, 1, 0);

                var container = new StackLayout
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    Padding = new Thickness(10, 0, 10, 0)
                };
                container.Children.Add(grid);
                return container;
            });
        }

        /// <summary>
        /// Because page resources are searched first, a page style overrides an application style
        /// with the same key. The method returns null if neither has the key or the value is not a
        /// Style, and the control then keeps its default look.
        /// </summary>
        private Style FindStyle(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value as Style;
            if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                return value as Style;
            return null;
        }
    }
}
