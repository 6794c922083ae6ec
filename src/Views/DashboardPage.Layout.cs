/*
 * Builds the dashboard page in code: a QR toolbar item over a scrolling black RelativeLayout that
 * holds a white stack of a carousel, profile and host sections, and tappable tiles. A hidden
 * full-size loading overlay sits on top. The fields below hold the controls after construction.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using ZXing.Net.Mobile.Forms;
using Xamarin.Essentials;
using PellaVik.Models;
using Newtonsoft.Json;

namespace PellaVik.Views
{
    public partial class DashboardPage : ContentPage
    {
        private StackLayout MainForm;
        private CarouselView SliderCarouselView;
        private Label lblMyProfile;
        private FFImageLoading.Forms.CachedImage imgMemberProfile;
        private Label lblMemberFullNameValue;
        private Label lblMembershipNo;
        private Label lblMembershipNoValue;
        private Label lblPlan;
        private Label lblPlanNameValue;
        private Label lblExpiryDate;
        private Label lblExpiryDateValue;
        private Label lblMyHost;
        private FFImageLoading.Forms.CachedImage imgHostProfile;
        private Label lblHostNameValue;
        private Label lblMobileNo;
        private Label lblHostMobileNoValue;
        private Label lblEmail;
        private Label lblHostEmailValue;
        private Label lblBookVisit;
        private Label lblGxClass;
        private Label lblPartner;
        /// <summary>
        /// Added to rootLayout after MainForm, so it draws over it when shown.
        /// </summary>
        private StackLayout LoadingForm;
        private ActivityIndicator LoadingActivityIndicator;

        private static T GetResource<T>(string key)
        {
            // A missing key or a value of another type throws, so every key used below must exist
            // in the app's resources.
            return (T)Application.Current.Resources[key];
        }

        /// <summary>
        /// Only the membership number and host email labels bind to the binding context; the other
        /// value labels start empty.
        /// </summary>
        private void InitializeComponent()
        {
            var qrCodeToolbarItem = new ToolbarItem
            {
                IconImageSource = "qr_code",
                Priority = 0
            };
            qrCodeToolbarItem.Clicked += ToolbarItem_Clicked;
            ToolbarItems.Add(qrCodeToolbarItem);

            var scrollView = new ScrollView
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            var rootLayout = new RelativeLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.Black
            };

            MainForm = new StackLayout
            {
                BackgroundColor = GetResource<Color>("WhiteColor")
            };

            SliderCarouselView = new CarouselView
            {
                BackgroundColor = GetResource<Color>("SliderBgColor"),
                HeightRequest = 120,
                ItemTemplate = CreateSliderItemTemplate()
            };
            MainForm.Children.Add(SliderCarouselView);

            var profileContainer = new StackLayout
            {
                HeightRequest = 220,
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.StartAndExpand,
                Style = GetResource<Style>("Container"),
                Orientation = StackOrientation.Vertical
            };
            lblMyProfile = new Label
            {
                Text = "My Profile",
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                HeightRequest = 20,
                Style = GetResource<Style>("ContainerHeading")
            };
            profileContainer.Children.Add(lblMyProfile);
            profileContainer.Children.Add(new BoxView
            {
                HeightRequest = 2,
                HorizontalOptions = LayoutOptions.Fill,
                Style = GetResource<Style>("Separator")
            });

            var memberHeader = new StackLayout
            {
                HeightRequest = 60,
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Orientation = StackOrientation.Horizontal
            };
            imgMemberProfile = new FFImageLoading.Forms.CachedImage
            {
                Source = (ImageSource)new FFImageLoading.Forms.ImageSourceConverter().ConvertFromInvariantString("profile.png"),
                HeightRequest = 60,
                WidthRequest = 60,
                Aspect = Aspect.AspectFit,
                DownsampleToViewSize = true
            };
            imgMemberProfile.Transformations.Add(new FFImageLoading.Transformations.CircleTransformation());
            memberHeader.Children.Add(imgMemberProfile);
            lblMemberFullNameValue = new Label
            {
                Text = "",
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Margin = new Thickness(10, 0, 0, 0),
                Style = GetResource<Style>("DbHeading"),
                HorizontalOptions = LayoutOptions.StartAndExpand
            };
            memberHeader.Children.Add(lblMemberFullNameValue);
            profileContainer.Children.Add(memberHeader);

            var profileGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand
            };
            profileGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(110) });
            profileGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            profileGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
            profileGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
            profileGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
            profileGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(40) });

            lblMembershipNo = new Label { Text = "Membership No", Style = GetResource<Style>("DbMyProfileHeading") };
            profileGrid.Children.Add(lblMembershipNo, 0, 0);
            lblMembershipNoValue = new Label { Style = GetResource<Style>("DbMyProfileValue") };
            lblMembershipNoValue.SetBinding(Label.TextProperty, "FitVMemberDetailResult.MembershipNo");
            profileGrid.Children.Add(lblMembershipNoValue, 1, 0);
            lblPlan = new Label { Text = "Plan", Style = GetResource<Style>("DbMyProfileHeading") };
            profileGrid.Children.Add(lblPlan, 0, 1);
            lblPlanNameValue = new Label { Text = "", Style = GetResource<Style>("DbMyProfileValue") };
            profileGrid.Children.Add(lblPlanNameValue, 1, 1);
            lblExpiryDate = new Label { Text = "Expiry Date", Style = GetResource<Style>("DbMyProfileHeading") };
            profileGrid.Children.Add(lblExpiryDate, 0, 2);
            lblExpiryDateValue = new Label { Text = "", Style = GetResource<Style>("DbMyProfileValue") };
            profileGrid.Children.Add(lblExpiryDateValue, 1, 2);

            var btnEditProfile = new Button
            {
                Text = "Edit",
                IsVisible = false,
                Style = GetResource<Style>("RoundedButton"),
                WidthRequest = 120,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                Margin = new Thickness(0, 0, 8, 0)
            };
            btnEditProfile.Clicked += btnEditProfile_Clicked;
            profileGrid.Children.Add(btnEditProfile, 1, 3);
            profileContainer.Children.Add(profileGrid);
            MainForm.Children.Add(profileContainer);

            var hostContainer = new StackLayout
            {
                HeightRequest = 140,
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.StartAndExpand,
                Style = GetResource<Style>("Container"),
                Orientation = StackOrientation.Vertical
            };
            lblMyHost = new Label
            {
                Text = "My Host",
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                HeightRequest = 20,
                Style = GetResource<Style>("ContainerHeading")
            };
            hostContainer.Children.Add(lblMyHost);
            hostContainer.Children.Add(new BoxView
            {
                HeightRequest = 2,
                HorizontalOptions = LayoutOptions.Fill,
                Style = GetResource<Style>("Separator")
            });

            var hostRow = new StackLayout
            {
                HeightRequest = 60,
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Orientation = StackOrientation.Horizontal
            };
            imgHostProfile = new FFImageLoading.Forms.CachedImage
            {
                Source = (ImageSource)new FFImageLoading.Forms.ImageSourceConverter().ConvertFromInvariantString("profile.png"),
                HeightRequest = 60,
                WidthRequest = 60,
                Aspect = Aspect.AspectFit,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                DownsampleToViewSize = true
            };
            imgHostProfile.Transformations.Add(new FFImageLoading.Transformations.CircleTransformation());
            hostRow.Children.Add(imgHostProfile);

            var hostDetails = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Margin = new Thickness(10, 0, 0, 0)
            };
            lblHostNameValue = new Label
            {
                Text = "",
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Style = GetResource<Style>("DbHeading"),
                HorizontalOptions = LayoutOptions.StartAndExpand
            };
            hostDetails.Children.Add(lblHostNameValue);

            var hostMobileRow = new StackLayout
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Orientation = StackOrientation.Horizontal
            };
            lblMobileNo = new Label
            {
                Text = "Mobile No",
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Style = GetResource<Style>("DbMyProfileHeading"),
                HorizontalOptions = LayoutOptions.StartAndExpand
            };
            hostMobileRow.Children.Add(lblMobileNo);
            lblHostMobileNoValue = new Label
            {
                Text = "",
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Style = GetResource<Style>("DbMyProfileValue"),
                HorizontalOptions = LayoutOptions.StartAndExpand
            };
            hostMobileRow.Children.Add(lblHostMobileNoValue);
            hostDetails.Children.Add(hostMobileRow);

            var hostEmailRow = new StackLayout
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Orientation = StackOrientation.Horizontal
            };
            lblEmail = new Label
            {
                Text = "Email",
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Style = GetResource<Style>("DbMyProfileHeading"),
                HorizontalOptions = LayoutOptions.StartAndExpand
            };
            hostEmailRow.Children.Add(lblEmail);
            lblHostEmailValue = new Label
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Style = GetResource<Style>("DbMyProfileValue"),
                HorizontalOptions = LayoutOptions.StartAndExpand
            };
            lblHostEmailValue.SetBinding(Label.TextProperty, "MemberHostDetail.Email");
            hostEmailRow.Children.Add(lblHostEmailValue);
            hostDetails.Children.Add(hostEmailRow);

            hostRow.Children.Add(hostDetails);
            hostContainer.Children.Add(hostRow);
            MainForm.Children.Add(hostContainer);

            var bookVisitContainer = new StackLayout
            {
                HeightRequest = 140,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand,
                Style = GetResource<Style>("Container"),
                Orientation = StackOrientation.Vertical
            };
            Grid.SetRow(bookVisitContainer, 2);
            Grid.SetColumn(bookVisitContainer, 0);
            var bookVisitTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            bookVisitTap.Tapped += OnBookVisitButtonTapped;
            bookVisitContainer.GestureRecognizers.Add(bookVisitTap);
            lblBookVisit = new Label
            {
                Text = "Book A Visit",
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                HeightRequest = 20,
                Style = GetResource<Style>("ContainerHeading")
            };
            bookVisitContainer.Children.Add(lblBookVisit);
            bookVisitContainer.Children.Add(new BoxView
            {
                HeightRequest = 2,
                HorizontalOptions = LayoutOptions.Fill,
                Style = GetResource<Style>("Separator")
            });
            bookVisitContainer.Children.Add(new Image
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HeightRequest = 60,
                Source = "entrance.png",
                Aspect = Aspect.AspectFit
            });
            MainForm.Children.Add(bookVisitContainer);

            var tilesGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand
            };
            tilesGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            tilesGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(140) });
            tilesGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(140) });
            tilesGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(140) });

            var gxClassContainer = new StackLayout
            {
                HeightRequest = 140,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand,
                Style = GetResource<Style>("Container"),
                Orientation = StackOrientation.Vertical
            };
            var gxClassTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            gxClassTap.Tapped += OnGxClassButtonTapped;
            gxClassContainer.GestureRecognizers.Add(gxClassTap);
            lblGxClass = new Label
            {
                Text = "Book A Class",
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                HeightRequest = 20,
                Style = GetResource<Style>("ContainerHeading")
            };
            gxClassContainer.Children.Add(lblGxClass);
            gxClassContainer.Children.Add(new BoxView
            {
                HeightRequest = 2,
                HorizontalOptions = LayoutOptions.Fill,
                Style = GetResource<Style>("Separator")
            });
            gxClassContainer.Children.Add(new Image
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HeightRequest = 60,
                Source = "group_training.png",
                Aspect = Aspect.AspectFit
            });
            tilesGrid.Children.Add(gxClassContainer, 0, 0);

            var partnerContainer = new StackLayout
            {
                HeightRequest = 140,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand,
                Style = GetResource<Style>("Container"),
                Orientation = StackOrientation.Vertical
            };
            var partnerTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            partnerTap.Tapped += OnPartnerButtonTapped;
            partnerContainer.GestureRecognizers.Add(partnerTap);
            lblPartner = new Label
            {
                Text = "Partners",
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                HeightRequest = 20,
                Style = GetResource<Style>("ContainerHeading")
            };
            partnerContainer.Children.Add(lblPartner);
            partnerContainer.Children.Add(new BoxView
            {
                HeightRequest = 2,
                HorizontalOptions = LayoutOptions.Fill,
                Style = GetResource<Style>("Separator")
            });
            partnerContainer.Children.Add(new Image
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HeightRequest = 60,
                Source = "partner_hands_512.png",
                Aspect = Aspect.AspectFit
            });
            tilesGrid.Children.Add(partnerContainer, 0, 1);

            var personalTrainingContainer = new StackLayout
            {
                HeightRequest = 140,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand,
                Style = GetResource<Style>("Container"),
                Orientation = StackOrientation.Vertical
            };
            var personalTrainingTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            personalTrainingTap.Tapped += OnPersonalTrainingButtonTapped;
            personalTrainingContainer.GestureRecognizers.Add(personalTrainingTap);
            personalTrainingContainer.Children.Add(new Label
            {
                Text = "Personal Training",
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                HeightRequest = 20,
                Style = GetResource<Style>("ContainerHeading")
            });
            personalTrainingContainer.Children.Add(new BoxView
            {
                HeightRequest = 2,
                HorizontalOptions = LayoutOptions.Fill,
                Style = GetResource<Style>("Separator")
            });
            personalTrainingContainer.Children.Add(new Image
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HeightRequest = 60,
                Source = "group_training.png",
                Aspect = Aspect.AspectFit
            });
            tilesGrid.Children.Add(personalTrainingContainer, 0, 2);

            MainForm.Children.Add(tilesGrid);
            ((ICollection<View>)rootLayout.Children).Add(MainForm);

            LoadingForm = new StackLayout
            {
                IsVisible = false,
                Style = GetResource<Style>("LoaderStackLayout"),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            LoadingActivityIndicator = new ActivityIndicator
            {
                Style = GetResource<Style>("LoaderActivityStyle"),
                IsVisible = false,
                IsRunning = false,
                IsEnabled = false,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            LoadingForm.Children.Add(LoadingActivityIndicator);
            rootLayout.Children.Add(LoadingForm,
                widthConstraint: Constraint.RelativeToParent(parent => parent.Width),
                heightConstraint: Constraint.RelativeToParent(parent => parent.Height));

            scrollView.Content = rootLayout;
            Content = scrollView;
        }
    }
}
