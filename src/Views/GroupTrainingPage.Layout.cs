/*
 * Builds the page's view tree in code: a scroll view wrapping a relative layout that holds a
 * content panel and a loading overlay. The panel stacks a hidden buy form with two bound pickers,
 * a remaining-sessions list, Upcoming/Previous tabs and two booking lists.
 */
using PellaVik.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace PellaVik.Views
{
    public partial class GroupTrainingPage : ContentPage
    {
        private StackLayout pnlContainer;
        private Label lblBuyTrainingSession;
        private Label lblSelectTrainer;
        private Picker pickerSelectTrainer;
        private Label lblSelectPackage;
        private Picker pickerSelectPackage;
        private Button btnBuyNowPersonalTraining;
        private Label lblTrainingSession;
        private StackLayout viewRemaining;
        private Label lblNoRecordFound3;
        private CollectionView cvPtRemaining;
        private Label lblUpcoming;
        private Label lblUpcomingLine;
        private Label lblPrevious;
        private Label lblPreviousLine;
        private StackLayout viewPrevious;
        private Label lblNoRecordFound1;
        private CollectionView PtPreviousList;
        private StackLayout viewUpcoming;
        private Label lblNoRecordFound2;
        private CollectionView PtUpcomingList;
        /// <summary>
        /// Starts hidden and is added after the panel, so when shown it draws over it, sized to the
        /// parent's full width and height.
        /// </summary>
        private StackLayout LoadingForm;
        private ActivityIndicator LoadingActivityIndicator;

        /// <summary>
        /// A missing key or a value of the wrong type fails while the page is being built.
        /// </summary>
        private static object FindResource(string key)
        {
            return Application.Current.Resources[key];
        }

        private void InitializeComponent()
        {
            var scrollView = new ScrollView
            {
                VerticalOptions = LayoutOptions.StartAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(0, 0, 0, 10)
            };

            var relativeLayout = new RelativeLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = (Color)FindResource("ThemeColor")
            };

            pnlContainer = new StackLayout
            {
                BackgroundColor = (Color)FindResource("WhiteColor")
            };

            // Buy section
            var buyContainer = new StackLayout
            {
                HeightRequest = 240,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand,
                IsVisible = false,
                Style = (Style)FindResource("Container"),
                Orientation = StackOrientation.Vertical
            };

            lblBuyTrainingSession = new Label
            {
                Text = "Buy Group Training Session",
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                HeightRequest = 20,
                Style = (Style)FindResource("ContainerHeading")
            };
            buyContainer.Children.Add(lblBuyTrainingSession);

            buyContainer.Children.Add(new BoxView
            {
                HeightRequest = 2,
                HorizontalOptions = LayoutOptions.Fill,
                Style = (Style)FindResource("Separator"),
                Margin = new Thickness(0, 0, 0, 10)
            });

            lblSelectTrainer = new Label
            {
                Text = "Select Trainer",
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                HeightRequest = 18,
                Style = (Style)FindResource("FormLabelHeading")
            };
            buyContainer.Children.Add(lblSelectTrainer);

            pickerSelectTrainer = new Picker
            {
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Start,
                Margin = new Thickness(0),
                Title = "Select Trainer",
                Style = (Style)FindResource("PickerStyle")
            };
            pickerSelectTrainer.SetBinding(Picker.ItemsSourceProperty, "TrainerList");
            pickerSelectTrainer.ItemDisplayBinding = new Binding("FullName");
            buyContainer.Children.Add(pickerSelectTrainer);

            lblSelectPackage = new Label
            {
                Text = "Select Package",
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                HeightRequest = 18,
                Style = (Style)FindResource("FormLabelHeading")
            };
            buyContainer.Children.Add(lblSelectPackage);

            pickerSelectPackage = new Picker
            {
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Start,
                Margin = new Thickness(0),
                Title = "Select Package",
                Style = (Style)FindResource("PickerStyle")
            };
            pickerSelectPackage.SetBinding(Picker.ItemsSourceProperty, "Items");
            pickerSelectPackage.ItemDisplayBinding = new Binding("Description");
            buyContainer.Children.Add(pickerSelectPackage);

            btnBuyNowPersonalTraining = new Button
            {
                Text = "Buy Now",
                Style = (Style)FindResource("RoundedButton"),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(0, 10, 0, 0)
            };
            btnBuyNowPersonalTraining.Clicked += BuyPersonalTraining_Clicked;
            buyContainer.Children.Add(btnBuyNowPersonalTraining);

            pnlContainer.Children.Add(buyContainer);

            // Remaining sessions section
            var sessionContainer = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand,
                Style = (Style)FindResource("Container"),
                Orientation = StackOrientation.Vertical
            };

            lblTrainingSession = new Label
            {
                Text = "Group Training Session",
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                HeightRequest = 20,
                Style = (Style)FindResource("ContainerHeading")
            };
            sessionContainer.Children.Add(lblTrainingSession);

            sessionContainer.Children.Add(new BoxView
            {
                HeightRequest = 2,
                HorizontalOptions = LayoutOptions.Fill,
                Style = (Style)FindResource("Separator"),
                Margin = new Thickness(0, 0, 0, 10)
            });

            viewRemaining = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Spacing = 0,
                Padding = new Thickness(0, 0, 0, 0)
            };

            lblNoRecordFound3 = new Label
            {
                Text = "No records found",
                Style = (Style)FindResource("LabelNoRecordFoundStyleCollectionView")
            };
            viewRemaining.Children.Add(lblNoRecordFound3);

            cvPtRemaining = new CollectionView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand,
                VerticalScrollBarVisibility = ScrollBarVisibility.Always,
                HeightRequest = 200,
                BackgroundColor = (Color)FindResource("ContainerBgColor"),
                SelectionMode = SelectionMode.None,
                ItemsLayout = new GridItemsLayout(ItemsLayoutOrientation.Vertical)
                {
                    HorizontalItemSpacing = 0,
                    VerticalItemSpacing = 10
                },
                ItemTemplate = CreateTrainerSlotTemplate()
            };
            viewRemaining.Children.Add(cvPtRemaining);

            sessionContainer.Children.Add(viewRemaining);
            pnlContainer.Children.Add(sessionContainer);

            // Tabs
            var tabs = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0
            };

            var upcomingTab = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            var upcomingTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            upcomingTap.Tapped += OnUpcomingTapped;
            upcomingTab.GestureRecognizers.Add(upcomingTap);

            lblUpcoming = new Label
            {
                Text = "Upcoming",
                Style = (Style)FindResource("TopTabLabelSelect")
            };
            upcomingTab.Children.Add(lblUpcoming);

            lblUpcomingLine = new Label
            {
                HeightRequest = 2,
                BackgroundColor = Color.Black
            };
            upcomingTab.Children.Add(lblUpcomingLine);
            tabs.Children.Add(upcomingTab);

            var previousTab = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            var previousTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            previousTap.Tapped += OnPreviousTapped;
            previousTab.GestureRecognizers.Add(previousTap);

            lblPrevious = new Label
            {
                Text = "Previous",
                Style = (Style)FindResource("TopTabLabel")
            };
            previousTab.Children.Add(lblPrevious);

            lblPreviousLine = new Label
            {
                HeightRequest = 1,
                BackgroundColor = Color.Gray
            };
            previousTab.Children.Add(lblPreviousLine);
            tabs.Children.Add(previousTab);

            pnlContainer.Children.Add(tabs);

            // Previous sessions
            viewPrevious = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Spacing = 0,
                Padding = new Thickness(0, 0, 0, 0)
            };

            lblNoRecordFound1 = new Label
            {
                Text = "No records found",
                Style = (Style)FindResource("LabelNoRecordFoundStyleCollectionView")
            };
            viewPrevious.Children.Add(lblNoRecordFound1);

            PtPreviousList = new CollectionView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand,
                BackgroundColor = (Color)FindResource("ContainerBgColor"),
                SelectionMode = SelectionMode.None,
                ItemsLayout = new GridItemsLayout(ItemsLayoutOrientation.Vertical)
                {
                    HorizontalItemSpacing = 0,
                    VerticalItemSpacing = 10
                },
                ItemTemplate = CreateBookingItemTemplate()
            };
            viewPrevious.Children.Add(PtPreviousList);

            pnlContainer.Children.Add(viewPrevious);

            // Upcoming sessions
            viewUpcoming = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Spacing = 0,
                Padding = new Thickness(0, 0, 0, 0)
            };

            lblNoRecordFound2 = new Label
            {
                Text = "No records found",
                Style = (Style)FindResource("LabelNoRecordFoundStyleCollectionView")
            };
            viewUpcoming.Children.Add(lblNoRecordFound2);

            PtUpcomingList = new CollectionView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand,
                BackgroundColor = (Color)FindResource("ContainerBgColor"),
                SelectionMode = SelectionMode.None,
                ItemsLayout = new GridItemsLayout(ItemsLayoutOrientation.Vertical)
                {
                    HorizontalItemSpacing = 0,
                    VerticalItemSpacing = 10
                },
                ItemTemplate = new DataTemplate(new BookingItemTemplate { root = this, parentValues = new object[] { this } }.LoadDataTemplate)
            };
            viewUpcoming.Children.Add(PtUpcomingList);

            pnlContainer.Children.Add(viewUpcoming);

            ((Layout<View>)relativeLayout).Children.Add(pnlContainer);

            // Loading overlay
            LoadingForm = new StackLayout
            {
                IsVisible = false,
                Style = (Style)FindResource("LoaderStackLayout"),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            RelativeLayout.SetWidthConstraint(LoadingForm, Constraint.RelativeToParent(parent => parent.Width));
            RelativeLayout.SetHeightConstraint(LoadingForm, Constraint.RelativeToParent(parent => parent.Height));

            LoadingActivityIndicator = new ActivityIndicator
            {
                Style = (Style)FindResource("LoaderActivityStyle"),
                IsVisible = false,
                IsRunning = false,
                IsEnabled = false,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            LoadingForm.Children.Add(LoadingActivityIndicator);

            ((Layout<View>)relativeLayout).Children.Add(LoadingForm);

            scrollView.Content = relativeLayout;
            Content = scrollView;
        }
    }
}
