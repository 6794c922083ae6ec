namespace PellaVik.Views
{
    using System;
    using System.ComponentModel;
    using System.Net.Http;
    using Newtonsoft.Json;
    using PellaVik.Helpers;
    using PellaVik.Models;
    using Xamarin.Essentials;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CryoPage : ContentPage
    {
        public CryoPage()
        {
            InitializeComponent();
            // The slot template is built in code so that each Book button gets the Clicked handler
            // wired directly.
            cvPtRemaining.ItemTemplate = CreateBookSlotTemplate();
            
            // Data loads only when internet is available at construction. Without it the page
            // stays empty and nothing reloads it later.
            if(Connectivity.NetworkAccess == NetworkAccess.Internet)
            {
                InitData();
            }
        }

        private DataTemplate CreateBookSlotTemplate()
        {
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
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                // A fixed 120 column matches the button's WidthRequest. The trainer info takes the
                // remaining width.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(120) });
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
                btnBookPT.Clicked += btnBookPT_Clicked;
                btnBookPT.HorizontalOptions = LayoutOptions.EndAndExpand;
                btnBookPT.VerticalOptions = LayoutOptions.FillAndExpand;
                btnBookPT.WidthRequest = 120;
                btnBookPT.Text = "Book";
                // ConductionId is bound as the command parameter for each row.
                btnBookPT.SetBinding(Button.CommandParameterProperty, "ConductionId");
                btnBookPT.Style = FindStyle("SlotRoundedButton");

                grid.Children.Add(btnBookPT);
                container.Children.Add(grid);
                return container;
            });
        }

        /// <summary>
        /// Looks up the page resources first, then the application resources. It returns null when
        /// the key is missing or the value is not a Style, and assigning null just leaves the
        /// default look.
        /// </summary>
        private Style FindStyle(string key)
        {
            object value;
            if (Resources != null && Resources.TryGetValue(key, out value))
            {
                return value as Style;
            }
            if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
            {
                return value as Style;
            }
            return null;
        }

        /// <summary>
        /// async void runs fire-and-forget from the constructor and from the booking handler.
        /// Master data loads first, then the three session lists in order. An exception here is not
        /// caught by the caller.
        /// </summary>
        private async void InitData()
        {
            LoadingForm.IsVisible = true;
            LoadingActivityIndicator.IsRunning = true;

            await GetMasterData();
            await GetCryoData();

            LoadingForm.IsVisible = false;
            LoadingActivityIndicator.IsRunning = false;
        }

        private async System.Threading.Tasks.Task GetMasterData()
        {
            RestHelper restHelper = new RestHelper();
            HttpResponseMessage response = await restHelper.GetTrainerByCenter();
            // A failed status leaves the picker without items, and the packages request still
            // runs.
            if (response.IsSuccessStatusCode)
            {
                // Result blocks on the content read. The response headers have already arrived by
                // this point.
                GetTrainerByCenterResult getTrainerByCenterResult = JsonConvert.DeserializeObject<GetTrainerByCenterResult>(response.Content.ReadAsStringAsync().Result);

                pickerSelectTrainer.ItemsSource = getTrainerByCenterResult.points;
                pickerSelectTrainer.ItemDisplayBinding = new Binding("EmployeeName");
            }

            response = await restHelper.GetPackages();
            if (response.IsSuccessStatusCode)
            {
                GetPackagesResult getPackagesResult = JsonConvert.DeserializeObject<GetPackagesResult>(response.Content.ReadAsStringAsync().Result);

                pickerSelectPackage.ItemsSource = getPackagesResult.points;
                pickerSelectPackage.ItemDisplayBinding = new Binding("packageName");
            }
        }

        private async System.Threading.Tasks.Task GetCryoData()
        {
            RestHelper restHelper = new RestHelper();
            await GetMemberRemainingTrainingSession(restHelper);
            await GetMemberScheduledCryoSession(restHelper);
            await GetMemberCompletedOrCancelledCryoSession(restHelper);
        }

        private async System.Threading.Tasks.Task GetMemberRemainingTrainingSession(RestHelper restHelper)
        {
            MemberRemainingResult memberRemainingResult = await restHelper.MemberRemaining();

            // A null points hides the whole remaining block. When it is present, only the first
            // entry is read and it is assumed to exist.
            viewRemaining.IsVisible = memberRemainingResult.points != null;
            if (memberRemainingResult.points != null)
            {
                lblTrainingSession.Text = $"{memberRemainingResult.points[0].Balances}";
                // A negative CryoRemaining leaves just the balance. Otherwise the text becomes
                // "balance/cryo", for example 5 and 3 give "5/3".
                if (memberRemainingResult.points[0].CryoRemaining >= 0)
                {
                    lblTrainingSession.Text = $"{lblTrainingSession.Text}/{memberRemainingResult.points[0].CryoRemaining}";
                }
            }
        }

        private async System.Threading.Tasks.Task GetMemberScheduledCryoSession(RestHelper restHelper)
        {
            // Mode 0 fetches upcoming sessions and -1 fetches completed or cancelled ones, using
            // the same StartDateBinding and EndDateBinding range.
            MemberCryoSessionResult upcomingData = await restHelper.MemberCryoSessions(0, StartDateBinding, EndDateBinding);
            if(upcomingData.points != null)
            {
                PtUpcomingList.ItemsSource = upcomingData.points;
            }

            // The list and its headers show only when points is non-null, and the empty-state view
            // shows only when it is null. The two are always opposite.
            lblUpcoming.IsVisible = lblUpcomingLine.IsVisible = lblNoRecordFound2.IsVisible = PtUpcomingList.IsVisible = upcomingData.points != null;
            viewUpcoming.IsVisible = upcomingData.points == null;
        }

        private async System.Threading.Tasks.Task GetMemberCompletedOrCancelledCryoSession(RestHelper restHelper)
        {
            MemberCryoSessionResult previousData = await restHelper.MemberCryoSessions(-1, StartDateBinding, EndDateBinding);
            if (previousData.points != null)
            {
                PtPreviousList.ItemsSource = previousData.points;
            }

            lblPrevious.IsVisible = lblPreviousLine.IsVisible = lblNoRecordFound1.IsVisible = PtPreviousList.IsVisible = previousData.points != null;
            viewPrevious.IsVisible = previousData.points == null;
        }

        /// <summary>
        /// Runs from every "Book" button in the slot list. The server is asked twice: first in
        /// "Availability" mode, and only on a "success" message is the real booking sent. Each step
        /// reads only the first entry of pops.
        /// </summary>
        private async void btnBookPT_Clicked(object sender, EventArgs e)
        {
            // Every id starts at -1 and ptClass at 6. Nothing in this handler reads the button's
            // CommandParameter (ConductionId), so every row sends the same values.
            int memberId = -1;
            int centerId = -1;
            int trainerId = -1;
            int persnlTrnType = -1;
            int ptClass = 6;
            int optingN = 0;
            int optingW = 0;

            try
            {
                LoadingForm.IsVisible = true;
                LoadingActivityIndicator.IsRunning = true;

                Result checkResult = await CheckSlotAvailability(memberId, centerId, trainerId, persnlTrnType, ptClass, optingN, optingW);
                if (checkResult.pops[0].Message.Equals("success"))
                {
                    Result pResult = await ProceedBooking(memberId, centerId, trainerId, persnlTrnType, ptClass, optingN, optingW);
                    // The overlay is hidden before any alert on every branch, so it never stays
                    // over a dialog.
                    LoadingForm.IsVisible = false;
                    LoadingActivityIndicator.IsRunning = false;

                    if (pResult.pops[0].Message.Equals("success"))
                    {
                        await DisplayAlert("message", pResult.pops[0].Description, "ok");

                        // Refresh everything
                        InitData();
                    }
                    else
                    {
                        // CheckConfirmation can return null, and then no alert is shown at all.
                        string confirmationMessage = CheckConfirmation(pResult.pops);
                        if(confirmationMessage != null) await DisplayAlert("message", confirmationMessage, "ok");
                    }
                }
                else
                {
                    LoadingForm.IsVisible = false;
                    LoadingActivityIndicator.IsRunning = false;
                    await DisplayAlert("message", checkResult.pops[0].Description, "ok");
                }
            }
            catch (Exception exception)
            {
                Console.WriteLine($"\t\t\tERROR {exception.Message}");
                LoadingForm.IsVisible = false;
                LoadingActivityIndicator.IsRunning = false;
            }
        }

        private async System.Threading.Tasks.Task<Result> CheckSlotAvailability(int memberId, int centerId, int trainerId, 
            int persnlTrnType, int ptClass, int optingN, int optingW)
        {
            RestHelper restHelper = new RestHelper();
           
            Result actAvailabilityResult = await restHelper.BookCryoSlot(new ApiModel
            {
                PTMemberId = memberId,
                CenterId = centerId,
                PTTrainerId = trainerId,
                PersonalTraingType = persnlTrnType,
                PTClass = ptClass,
                IsOptingOutNotification = optingN,
                IsOptingOutWaiting = optingW,
                Mode = "Availability"
            });

            return actAvailabilityResult;
        }

        private async System.Threading.Tasks.Task<Result> ProceedBooking(int memberId, int centerId, int trainerId, int persnlTrnType, int ptClass, int optingN, int optingW)
        {
            RestHelper restHelper = new RestHelper();

            // Unlike the availability check, this request has no Mode set and also fills
            // HTMemberId. Whatever mode that leaves is treated as the real booking.
            Result actResult = await restHelper.BookCryoSlot(new ApiModel
            {
                HTMemberId = memberId,
                PTMemberId = memberId,
                CenterId = centerId,
                PTTrainerId = trainerId,
                PersonalTraingType = persnlTrnType,
                PTClass = ptClass,
                IsOptingOutNotification = optingN,
                IsOptingOutWaiting = optingW
            });

            return actResult;
        }
    }
}
