/*
 * Builds, in code, the row that a list shows for each bookable training entry: a white grid with
 * the bound trainer name on the left and a fixed-width Book button on the right.
 * CreateBookTrainingTemplate hands the row factory to a DataTemplate, which calls it to create the
 * rows. The bindings resolve against each item's Trainer and ConductionId properties. Styles are
 * looked up by key, first in the page's resources and then in the application's.
 */
using System.Net.Http;
using Newtonsoft.Json;
using PellaVik.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PellaVik.Views
{
    public partial class PersonalTrainingPage : ContentPage
    {
        private DataTemplate CreateBookTrainingTemplate()
        {
            // The method group is passed rather than a built view, so the template can call the
            // factory to get new controls instead of sharing one view.
            return new DataTemplate(CreateBookTrainingItem);
        }

        private object CreateBookTrainingItem()
        {
            var trainerLabel = new Label
            {
                VerticalOptions = LayoutOptions.Start
            };
            trainerLabel.SetBinding(Label.TextProperty, "Trainer");
            trainerLabel.Style = FindTemplateStyle("LabelPtListTrainerNameStyle");

            var trainerRow = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            trainerRow.Children.Add(trainerLabel);

            var trainerColumn = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Spacing = 0,
                Orientation = StackOrientation.Horizontal
            };
            trainerColumn.Children.Add(trainerRow);

            var btnBookPT = new Button
            {
                StyleId = "btnBookPT",
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                WidthRequest = 120,
                Text = "Book"
            };
            // All rows share this click handler; the ConductionId bound into CommandParameter is
            // the only per-row value the button carries.
            btnBookPT.Clicked += btnBookPT_Clicked;
            btnBookPT.SetBinding(Button.CommandParameterProperty, "ConductionId");
            btnBookPT.Style = FindTemplateStyle("SlotRoundedButton");

            var grid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand,
                BackgroundColor = Color.White
            };
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            // The fixed 120 width matches the button's WidthRequest, and the star column gives the
            // trainer name all remaining width.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(120) });
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(40) });
            grid.Children.Add(trainerColumn, 0, 0);
            grid.Children.Add(btnBookPT, 1, 0);

            var container = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand,
                Padding = new Thickness(10, 0, 10, 0)
            };
            container.Children.Add(grid);
            return container;
        }

        private Style FindTemplateStyle(string key)
        {
            object value;
            // A page-level entry wins over an application one with the same key; a found value
            // that is not a Style returns null without checking the application.
            if (Resources != null && Resources.TryGetValue(key, out value))
            {
                return value as Style;
            }
            if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
            {
                return value as Style;
            }
            return null;
        }
    }
}
