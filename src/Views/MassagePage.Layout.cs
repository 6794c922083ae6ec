/*
 * Builds the massage page's view tree in code: a scroll view wraps a relative layout holding the
 * content stack and a loading overlay sized to the parent. The content holds a hidden purchase
 * form whose pickers bind to TrainerList and Items on the binding context, a remaining-sessions
 * list, and Upcoming/Previous tab headers above their own lists.
 */
using Newtonsoft.Json.Linq;
using PellaVik.Models;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PellaVik.Views
{
    public partial class MassagePage : ContentPage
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
        /// <summary>
        /// Upcoming starts as the selected tab, with the select style and a 2-high black underline
        /// against Previous's 1-high gray one.
        /// </summary>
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
        private StackLayout LoadingForm;
        private ActivityIndicator LoadingActivityIndicator;

        #region -----------------Layout-----------------
        /// <summary>
        /// Creates and assigns each field, so handlers using them need this run first; LoadingForm
        /// is added after pnlContainer so it draws on top.
        /// </summary>
        private void InitializeComponent()
        {
            ScrollView scrollView = new ScrollView
            {
                VerticalOptions = LayoutOptions.StartAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(0, 0, 0, 10)
            };

            RelativeLayout relativeLayout = new RelativeLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = (Color)Application.Current.Resources["ThemeColor"]
            };

            pnlContainer = new StackLayout
            {
                BackgroundColor = (Color)Application.Current.Resources["WhiteColor"],
                Padding = new Thickness(0, 0, 0, 0)
            };

            // Buy session section
            StackLayout buyContainer = new StackLayout
            {
                HeightRequest = 240,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand,
                IsVisible = false,
                Style = (Style)Application.Current.Resources["Container"],
                Orientation = StackOrientation.Vertical
            };

            lblBuyTrainingSession = new Label
            {
                Text = "Buy Massage Session",
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                HeightRequest = 20,
                Style = (Style)Application.Current.Resources["ContainerHeading"]
            };
            buyContainer.Children.Add(lblBuyTrainingSession);

            buyContainer.Children.Add(new BoxView
            {
                HeightRequest = 2,
                HorizontalOptions = LayoutOptions.Fill,
                Style = (Style)Application.Current.Resources["Separator"],
                Margin = new Thickness(0, 0, 0, 10)
            });

            lblSelectTrainer = new Label
            {
                Text = "Select Trainer",
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                HeightRequest = 18,
                Style = (Style)Application.Current.Resources["FormLabelHeading"]
            };
            buyContainer.Children.Add(lblSelectTrainer);

            pickerSelectTrainer = new Picker
            {
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Start,
                Margin = new Thickness(0),
                Title = "Select Trainer",
                Style = (Style)Application.Current.Resources["PickerStyle"]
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
                Style = (Style)Application.Current.Resources["FormLabelHeading"]
            };
            buyContainer.Children.Add(lblSelectPackage);

            pickerSelectPackage = new Picker
            {
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Start,
                Margin = new Thickness(0),
                Title = "Select Package",
                Style = (Style)Application.Current.Resources["PickerStyle"]
            };
            pickerSelectPackage.SetBinding(Picker.ItemsSourceProperty, "Items");
            pickerSelectPackage.ItemDisplayBinding = new Binding("Description");
            buyContainer.Children.Add(pickerSelectPackage);

            btnBuyNowPersonalTraining = new Button
            {
                Text = "Buy Now",
                Style = (Style)Application.Current.Resources["RoundedButton"],
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(0, 10, 0, 0)
            };
            btnBuyNowPersonalTraining.Clicked += BuyPersonalTraining_Clicked;
            buyContainer.Children.Add(btnBuyNowPersonalTraining);

            pnlContainer.Children.Add(buyContainer);

            // Remaining sessions section
            StackLayout sessionContainer = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand,
                Style = (Style)Application.Current.Resources["Container"],
                Orientation = StackOrientation.Vertical
            };

            lblTrainingSession = new Label
            {
                Text = "Massage Session",
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                HeightRequest = 20,
                Style = (Style)Application.Current.Resources["ContainerHeading"]
            };
            sessionContainer.Children.Add(lblTrainingSession);

            sessionContainer.Children.Add(new BoxView
            {
                HeightRequest = 2,
                HorizontalOptions = LayoutOptions.Fill,
                Style = (Style)Application.Current.Resources["Separator"],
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
                Style = (Style)Application.Current.Resources["LabelNoRecordFoundStyleCollectionView"]
            };
            viewRemaining.Children.Add(lblNoRecordFound3);

            cvPtRemaining = new CollectionView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand,
                VerticalScrollBarVisibility = ScrollBarVisibility.Always,
                HeightRequest = 200,
                BackgroundColor = (Color)Application.Current.Resources["ContainerBgColor"],
                SelectionMode = SelectionMode.None,
                ItemsLayout = new GridItemsLayout(ItemsLayoutOrientation.Vertical)
                {
                    HorizontalItemSpacing = 0,
                    VerticalItemSpacing = 10
                },
                ItemTemplate = CreateBookSlotTemplate()
            };
            viewRemaining.Children.Add(cvPtRemaining);

            sessionContainer.Children.Add(viewRemaining);
            pnlContainer.Children.Add(sessionContainer);

            // Upcoming / Previous tabs
            StackLayout tabBar = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0
            };

            StackLayout upcomingTab = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            TapGestureRecognizer upcomingTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            upcomingTap.Tapped += OnUpcomingTapped;
            upcomingTab.GestureRecognizers.Add(upcomingTap);

            lblUpcoming = new Label
            {
                Text = "Upcoming",
                Style = (Style)Application.Current.Resources["TopTabLabelSelect"]
            };
            upcomingTab.Children.Add(lblUpcoming);

            lblUpcomingLine = new Label
            {
                HeightRequest = 2,
                BackgroundColor = Color.Black
            };
            upcomingTab.Children.Add(lblUpcomingLine);
            tabBar.Children.Add(upcomingTab);

            StackLayout previousTab = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            TapGestureRecognizer previousTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            previousTap.Tapped += OnPreviousTapped;
            previousTab.GestureRecognizers.Add(previousTap);

            lblPrevious = new Label
            {
                Text = "Previous",
                Style = (Style)Application.Current.Resources["TopTabLabel"]
            };
            previousTab.Children.Add(lblPrevious);

            lblPreviousLine = new Label
            {
                HeightRequest = 1,
                BackgroundColor = Color.Gray
            };
            previousTab.Children.Add(lblPreviousLine);
            tabBar.Children.Add(previousTab);

            pnlContainer.Children.Add(tabBar);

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
                Style = (Style)Application.Current.Resources["LabelNoRecordFoundStyleCollectionView"]
            };
            viewPrevious.Children.Add(lblNoRecordFound1);

            PtPreviousList = new CollectionView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand,
                BackgroundColor = (Color)Application.Current.Resources["ContainerBgColor"],
                SelectionMode = SelectionMode.None,
                ItemsLayout = new GridItemsLayout(ItemsLayoutOrientation.Vertical)
                {
                    HorizontalItemSpacing = 0,
                    VerticalItemSpacing = 10
                },
                ItemTemplate = CreateMassageTemplate()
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
                Style = (Style)Application.Current.Resources["LabelNoRecordFoundStyleCollectionView"]
            };
            viewUpcoming.Children.Add(lblNoRecordFound2);

            PtUpcomingList = new CollectionView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand,
                BackgroundColor = (Color)Application.Current.Resources["ContainerBgColor"],
                SelectionMode = SelectionMode.None,
                ItemsLayout = new GridItemsLayout(ItemsLayoutOrientation.Vertical)
                {
                    HorizontalItemSpacing = 0,
                    VerticalItemSpacing = 10
                },
                ItemTemplate = new DataTemplate(CreateBookingItemView)
            };
            viewUpcoming.Children.Add(PtUpcomingList);

            pnlContainer.Children.Add(viewUpcoming);

            ((Layout<View>)relativeLayout).Children.Add(pnlContainer);

            // Loading overlay
            LoadingForm = new StackLayout
            {
                IsVisible = false,
                Style = (Style)Application.Current.Resources["LoaderStackLayout"],
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };

            LoadingActivityIndicator = new ActivityIndicator
            {
                Style = (Style)Application.Current.Resources["LoaderActivityStyle"],
                IsVisible = false,
                IsRunning = false,
                IsEnabled = false,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            LoadingForm.Children.Add(LoadingActivityIndicator);

            relativeLayout.Children.Add(LoadingForm,
                widthConstraint: Constraint.RelativeToParent(parent => parent.Width),
                heightConstraint: Constraint.RelativeToParent(parent => parent.Height));

            scrollView.Content = relativeLayout;
            Content = scrollView;
        }
        #endregion -----------------Layout-----------------
    }
}
