/*
 * Builds the visual tree for one upcoming-booking list item: an outer padded stack holding a white
 * grid with a date row, a trainer row and a Cancel button row. Text is bound to the item's
 * BookingDateTime and Trainer, and ConductionId is bound as the button's CommandParameter. Button
 * clicks go to the page's own handler through root. Styles are looked up by key in parentValues
 * first, then in application resources. Both root and parentValues must be set before
 * LoadDataTemplate runs, because the click subscription uses root and FindStyle iterates
 * parentValues.
 */
using System.Collections.Generic;

using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace PellaVik.Views
{
    public partial class GroupTrainingPage : ContentPage
    {
        private sealed partial class BookingItemTemplate
        {
            /// <summary>
            /// Page whose btnBookingCancel_Clicked receives every Cancel button's Clicked event; it
            /// must be non-null, or the subscription in LoadDataTemplate throws.
            /// </summary>
            internal GroupTrainingPage root;
            /// <summary>
            /// Ancestors searched in array order for style keys, where the first match wins; a null
            /// array makes FindStyle's foreach throw.
            /// </summary>
            internal object[] parentValues;

            /// <summary>
            /// Each call creates new controls, so every list item gets its own tree and its own
            /// name scope.
            /// </summary>
            internal object LoadDataTemplate()
            {
                StackLayout itemLayout = new StackLayout();
                Grid itemGrid = new Grid();
                Label bookingDateLabel = new Label();
                StackLayout detailsLayout = new StackLayout();
                StackLayout trainerLayout = new StackLayout();
                Label trainerLabel = new Label();
                Button btnBookingCancel = new Button();

                // A separate scope per item lets each row register the same name
                // "btnBookingCancel" without clashing with other rows.
                NameScope nameScope = new NameScope();
                NameScope.SetNameScope(itemLayout, nameScope);
                ((INameScope)nameScope).RegisterName("btnBookingCancel", btnBookingCancel);
                // StyleId takes the registered name only when nothing has set it yet.
                if (btnBookingCancel.StyleId == null)
                {
                    btnBookingCancel.StyleId = "btnBookingCancel";
                }

                itemLayout.HorizontalOptions = LayoutOptions.FillAndExpand;
                itemLayout.VerticalOptions = LayoutOptions.StartAndExpand;
                itemLayout.Padding = new Thickness(10, 0, 10, 0);

                itemGrid.HorizontalOptions = LayoutOptions.FillAndExpand;
                itemGrid.VerticalOptions = LayoutOptions.StartAndExpand;
                itemGrid.BackgroundColor = Color.White;
                // The two star columns split the width equally, but every child spans both, so
                // content effectively uses the full width.
                itemGrid.ColumnDefinitions.Add(new ColumnDefinition() {
                    Width = new GridLength(1, GridUnitType.Star)
                });
                itemGrid.ColumnDefinitions.Add(new ColumnDefinition() {
                    Width = new GridLength(1, GridUnitType.Star)
                });
                // Fixed rows of 16, 40 and 40 make the grid 96 units tall, because the outer
                // padding adds only 10 on the left and right.
                itemGrid.RowDefinitions.Add(new RowDefinition() {
                    Height = new GridLength(16)
                });
                itemGrid.RowDefinitions.Add(new RowDefinition() {
                    Height = new GridLength(40)
                });
                itemGrid.RowDefinitions.Add(new RowDefinition() {
                    Height = new GridLength(40)
                });

                Grid.SetColumnSpan(bookingDateLabel, 2);
                // Formats as abbreviated day, two-digit day, abbreviated month, four-digit year,
                // and a 12-hour time with AM/PM designator, using the current culture's names.
                bookingDateLabel.SetBinding(Label.TextProperty, new Binding("BookingDateTime", stringFormat: "{0:ddd dd MMM yyyy hh:mm tt}"));
                // A locally set FontSize takes precedence over any FontSize setter in the style
                // applied next.
                bookingDateLabel.FontSize = 12;
                bookingDateLabel.Style = FindStyle("LabelPtListDateTimeStyle");
                bookingDateLabel.VerticalOptions = LayoutOptions.StartAndExpand;
                itemGrid.Children.Add(bookingDateLabel);

                Grid.SetColumn(detailsLayout, 0);
                Grid.SetRow(detailsLayout, 1);
                Grid.SetColumnSpan(detailsLayout, 2);
                detailsLayout.HorizontalOptions = LayoutOptions.FillAndExpand;
                detailsLayout.VerticalOptions = LayoutOptions.CenterAndExpand;
                detailsLayout.Spacing = 0;
                detailsLayout.Orientation = StackOrientation.Horizontal;

                trainerLayout.Orientation = StackOrientation.Vertical;
                trainerLayout.HorizontalOptions = LayoutOptions.FillAndExpand;
                trainerLayout.VerticalOptions = LayoutOptions.CenterAndExpand;

                trainerLabel.SetBinding(Label.TextProperty, new Binding("Trainer"));
                trainerLabel.Style = FindStyle("LabelPtListTrainerNameStyle");
                trainerLabel.VerticalOptions = LayoutOptions.Start;
                trainerLayout.Children.Add(trainerLabel);
                detailsLayout.Children.Add(trainerLayout);
                itemGrid.Children.Add(detailsLayout);

                Grid.SetColumn(btnBookingCancel, 0);
                Grid.SetColumnSpan(btnBookingCancel, 2);
                Grid.SetRow(btnBookingCancel, 2);
                // All rows share one handler, so the per-item ConductionId bound to
                // CommandParameter is what distinguishes the bookings.
                btnBookingCancel.Clicked += root.btnBookingCancel_Clicked;
                btnBookingCancel.HorizontalOptions = LayoutOptions.FillAndExpand;
                btnBookingCancel.VerticalOptions = LayoutOptions.FillAndExpand;
                // The caption is fixed text and is not bound.
                btnBookingCancel.Text = "Cancel";
                btnBookingCancel.SetBinding(Button.CommandParameterProperty, new Binding("ConductionId"));
                btnBookingCancel.Style = FindStyle("SlotRoundedButton");
                itemGrid.Children.Add(btnBookingCancel);

                itemLayout.Children.Add(itemGrid);
                return itemLayout;
            }

            private Style FindStyle(string key)
            {
                object resource;
                foreach (object parent in parentValues)
                {
                    VisualElement element = parent as VisualElement;
                    if (element != null && element.Resources != null && element.Resources.TryGetValue(key, out resource))
                    {
                        // If the value under the key is not a Style, `as` yields null and the
                        // search stops here instead of trying later ancestors.
                        return resource as Style;
                    }
                }

                // Application-level resources are the fallback only after no ancestor holds the
                // key.
                if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out resource))
                {
                    return resource as Style;
                }

                // A missing key fails while the item is being built, not later when it is
                // rendered.
                throw new KeyNotFoundException("StaticResource not found for key " + key);
            }
        }
    }
}
