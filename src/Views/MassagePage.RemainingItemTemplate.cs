/*
 * Builds the view for each row of a list of bookable slots: a padded vertical stack holding a
 * white one-row grid, with the item's Trainer text on the left and a Book button on the right. The
 * factory lambda runs once per rendered row, so each row gets its own controls, bindings and
 * Clicked subscription, all resolved against that row's BindingContext.
 */
using Xamarin.Forms;

namespace PellaVik.Views
{
    public partial class MassagePage : ContentPage
    {
        private DataTemplate CreateBookSlotTemplate()
        {
            return new DataTemplate(() =>
            {
                StackLayout stackLayoutMenuItem = new StackLayout();

                #region BookButton
                // The style is fetched by key from the application resources, and the dictionary
                // indexer throws if the key is missing. Its 120 width equals the fixed second grid
                // column.
                var btnBook = new Button
                {
                    StyleId = "btnBookPT",
                    Text = "Book",
                    WidthRequest = 120,
                    HorizontalOptions = LayoutOptions.EndAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    Style = (Style)Application.Current.Resources["SlotRoundedButton"]
                };
                // Each button carries its own row's ConductionId, so the one shared click handler
                // can tell rows apart.
                btnBook.SetBinding(Button.CommandParameterProperty, new Binding("ConductionId"));
                btnBook.Clicked += btnBookPT_Clicked;
                #endregion

                #region TrainerItem
                var slTrainerInfo = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    Spacing = 0
                };

                var stackLayoutTrainer = new StackLayout()
                {
                    Orientation = StackOrientation.Vertical,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand
                };

                var lblTrainerName = new Label();
                lblTrainerName.SetBinding(Label.TextProperty, new Binding("Trainer"));

                lblTrainerName.Style = (Style)Application.Current.Resources["LabelPtListTrainerNameStyle"];
                lblTrainerName.VerticalOptions = LayoutOptions.Start;
                #endregion

                // The star column takes whatever the fixed 120 column leaves. For example, a
                // 360-wide grid gives 240 to the trainer name. The single row is fixed at 40 high.
                Grid lvResultGrid = new Grid
                {
                    ColumnDefinitions =
                    {
                        new ColumnDefinition{ Width = new GridLength(1, GridUnitType.Star) },
                        new ColumnDefinition{ Width = new GridLength(120, GridUnitType.Absolute) }
                    },
                    RowDefinitions =
                    {
                        new RowDefinition{ Height = new GridLength(40, GridUnitType.Absolute) }
                    },
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    BackgroundColor = Color.White
                };

                stackLayoutTrainer.Children.Add(lblTrainerName);
                slTrainerInfo.Children.Add(stackLayoutTrainer);
                // With no coordinates given, the trainer info goes to column 0, row 0, and the
                // button is placed explicitly in column 1, row 0.
                lvResultGrid.Children.Add(slTrainerInfo);
                lvResultGrid.Children.Add(btnBook, 1, 0);

                // Insets the grid 10 units from the left and right list edges.
                stackLayoutMenuItem.Padding = new Thickness(10, 0, 10, 0);
                stackLayoutMenuItem.VerticalOptions = LayoutOptions.StartAndExpand;
                stackLayoutMenuItem.HorizontalOptions = LayoutOptions.FillAndExpand;
                stackLayoutMenuItem.Orientation = StackOrientation.Vertical;
                stackLayoutMenuItem.Children.Add(lvResultGrid);

                return stackLayoutMenuItem;
            });
        }
    }
}
