/*
 * Builds the view for one upcoming personal-training booking: a padded outer stack holding a white
 * three-row grid with the booking date and time, the trainer name and a cancel button. Styles are
 * looked up by key through FindStyle, which searches the parent values before the application
 * resources. The cancel button carries the booking's ConductionId and raises the page's click
 * handler, so one handler serves every item.
 */
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace PellaVik.Views
{
	public partial class PersonalTrainingPage : ContentPage
	{
		private sealed partial class UpcomingItemTemplate
		{
			internal object LoadDataTemplate()
			{
				StackLayout stackLayout = new StackLayout();
				Grid bookingGrid = new Grid();
				Button btnBookingCancel = new Button();

				NameScope nameScope = new NameScope();
				// Attaching the name scope to the outer layout gives each built item its own name
				// registry, holding only its own button.
				NameScope.SetNameScope(stackLayout, nameScope);
				((INameScope)nameScope).RegisterName("btnBookingCancel", btnBookingCancel);
				// StyleId falls back to the registered name only when none is already set.
				if (btnBookingCancel.StyleId == null)
				{
					btnBookingCancel.StyleId = "btnBookingCancel";
				}

				stackLayout.HorizontalOptions = LayoutOptions.FillAndExpand;
				stackLayout.VerticalOptions = LayoutOptions.StartAndExpand;
				stackLayout.Padding = new Thickness(10.0, 0.0, 10.0, 0.0);

				bookingGrid.HorizontalOptions = LayoutOptions.FillAndExpand;
				bookingGrid.VerticalOptions = LayoutOptions.StartAndExpand;
				bookingGrid.BackgroundColor = Color.White;
				// Two equal star columns split the width evenly, so 300 units gives 150 each, and
				// every child spans both. The rows are fixed at 16 for the date and 40 each for
				// the trainer and the button.
				bookingGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
				bookingGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
				bookingGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(16) });
				bookingGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(40) });
				bookingGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(40) });

				Label dateTimeLabel = new Label();
				// With no row or column set, the label stays in row 0, column 0.
				Grid.SetColumnSpan(dateTimeLabel, 2);
				// The date shows an abbreviated weekday, a two-digit day, a short month, a
				// four-digit year and a 12-hour time with an AM/PM designator, formatted by the
				// current culture.
				dateTimeLabel.SetBinding(Label.TextProperty, new Binding("BookingDateTime", stringFormat: "{0:ddd dd MMM yyyy hh:mm tt}"));
				dateTimeLabel.FontSize = 12.0;
				dateTimeLabel.Style = FindStyle("LabelPtListDateTimeStyle");
				dateTimeLabel.VerticalOptions = LayoutOptions.StartAndExpand;
				bookingGrid.Children.Add(dateTimeLabel);

				StackLayout trainerLayout = new StackLayout();
				Grid.SetColumn(trainerLayout, 0);
				Grid.SetRow(trainerLayout, 1);
				Grid.SetColumnSpan(trainerLayout, 2);
				trainerLayout.HorizontalOptions = LayoutOptions.FillAndExpand;
				trainerLayout.VerticalOptions = LayoutOptions.CenterAndExpand;
				trainerLayout.Spacing = 0.0;
				trainerLayout.Orientation = StackOrientation.Vertical;

				StackLayout trainerRow = new StackLayout();
				trainerRow.Orientation = StackOrientation.Horizontal;
				trainerRow.HorizontalOptions = LayoutOptions.FillAndExpand;
				trainerRow.VerticalOptions = LayoutOptions.CenterAndExpand;

				Label trainerLabel = new Label();
				trainerLabel.SetBinding(Label.TextProperty, new Binding("Trainer"));
				trainerLabel.Style = FindStyle("LabelPtListTrainerNameStyle");
				trainerLabel.VerticalOptions = LayoutOptions.Start;
				trainerRow.Children.Add(trainerLabel);
				trainerLayout.Children.Add(trainerRow);
				bookingGrid.Children.Add(trainerLayout);

				Grid.SetColumn(btnBookingCancel, 0);
				Grid.SetColumnSpan(btnBookingCancel, 2);
				Grid.SetRow(btnBookingCancel, 2);
				btnBookingCancel.Clicked += this.root.btnBookingCancel_Clicked;
				btnBookingCancel.HorizontalOptions = LayoutOptions.FillAndExpand;
				btnBookingCancel.VerticalOptions = LayoutOptions.FillAndExpand;
				// The text is copied from the page once, when the item is built, and is not bound.
				// Later changes to CancelButtonText don't reach items that already exist.
				btnBookingCancel.Text = this.root.CancelButtonText;
				// ConductionId from the item's binding context becomes the command parameter,
				// which lets the shared click handler tell which booking was chosen.
				btnBookingCancel.SetBinding(Button.CommandParameterProperty, new Binding("ConductionId"));
				btnBookingCancel.Style = FindStyle("SlotRoundedButton");
				bookingGrid.Children.Add(btnBookingCancel);

				stackLayout.Children.Add(bookingGrid);
				return stackLayout;
			}

			/// <summary>
			/// Returns the style from the first VisualElement among the parent values that holds
			/// the key, then tries the application resources. A missing key throws
			/// KeyNotFoundException, and a value under the key that is not a Style fails the cast.
			/// </summary>
			private Style FindStyle(string key)
			{
				if (this.parentValues != null)
				{
					foreach (object parent in this.parentValues)
					{
						VisualElement element = parent as VisualElement;
						if (element != null && element.Resources != null && element.Resources.TryGetValue(key, out object value))
						{
							return (Style)value;
						}
					}
				}
				if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out object appValue))
				{
					return (Style)appValue;
				}
				throw new KeyNotFoundException("StaticResource not found for key " + key);
			}
		}
	}
}
