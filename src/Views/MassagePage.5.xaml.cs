using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PellaVik.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]

	public partial class MassagePage : ContentPage
	{

		private MassageViewModel viewModel;

        public MassagePage ()
		{
			InitializeComponent ();
		}

        View LoadDataTemplate()
        {
            var lblBookingDateTime = new Label
            {
                FontSize = 12,
                Style = FindStyle("LabelPtListDateTimeStyle"),
                VerticalOptions = LayoutOptions.StartAndExpand
            };
            // The date spans both star columns in the 16-unit top row. The trainer details sit in
            // row 1 and the cancel button in row 2, each 40 units high.
            Grid.SetColumnSpan(lblBookingDateTime, 2);
            // A booking at 14:05 on 3 March 2024 shows as "Sun 03 Mar 2024 02:05 PM".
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
            btnBookingCancel.SetBinding(Button.CommandParameterProperty, "ConductionId");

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

            var container = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand,
                Padding = new Thickness(10, 0, 10, 0)
            };
            container.Children.Add(grid);

            return container;
        }

        Style FindStyle(string key)
        {
            // Page resources take precedence, and application resources are the fallback. A key
            // found in neither throws, and a non-Style value fails the cast.
            if (Resources != null && Resources.TryGetValue(key, out object value))
                return (Style)value;
            return (Style)Application.Current.Resources[key];
        }

        void btnBookingCancel_Clicked(object sender, System.EventArgs e)
        {
            // CommandParameter is bound to ConductionId and cast to string, so the id must arrive
            // as a numeric string; a non-string value fails the cast and a non-numeric one makes
            // Int32.Parse throw.
            int nCanId = Int32.Parse((string)((Xamarin.Forms.Button)sender).CommandParameter);
            // The binding context is read at click time and is not checked for null, so the page
            // must be bound to a MassageViewModel before any cancel button can be pressed.
            var viewModel = (this.BindingContext as MassageViewModel);

            ClassBookingEntry nMatchListEntry = viewModel.CheckListItem(nCanId);
            
            string strMsg = ClassParamsLib.svceSCRApiCall.GetMsg("MsgBoxCancelPtAppmt");
            string strYes = ClassParamsLib.svceSCRApiCall.GetMsg("MsgBoxResultYes");
            string strNo = ClassParamsLib.svceSCRApiCall.GetMsg("MsgBoxTitleConfirm");

            // If no list entry matches the id, nothing is shown and the booking is kept.
            if (nMatchListEntry != null)
            {
                // Placeholders are replaced by plain string substitution, so the message text must
                // contain the literal tokens {0} for the date and {1} for the time.
                strMsg = strMsg.Replace("{0}", DateTime.Parse(nMatchListEntry.BookingDateTime).ToString("dddd, dd MMMM yyyy"));
                strMsg = strMsg.Replace("{1}", DateTime.Parse(nMatchListEntry.BookingDateTime).ToString("hh:mm tt"));

                Device.BeginInvokeOnMainThread(async () =>
                {
                    // The confirm-title message is used both as the alert title and as the cancel
                    // button text.
                    var strResult = await DisplayAlert(strNo, strMsg, strYes, strNo);

                    if (strResult)
                    {
                        viewModel.Delete(nCanId);
                        // Content is swapped for a freshly built template so the view is redrawn
                        // after the delete.
                        this.Content = this.LoadDataTemplate();
                    }
                });
            }
        }
    }
}
