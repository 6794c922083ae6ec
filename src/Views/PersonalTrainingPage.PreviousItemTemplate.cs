/*
 * Builds, in code, the view for one item in a list of past personal-training bookings. It is a
 * padded outer stack holding a white two-column grid: the date goes in the top row and the trainer
 * name in the bottom row. Style keys are resolved through the objects in parentValues first and
 * then the application resources. parentValues must therefore be set before LoadDataTemplate is
 * called.
 */
using System.Collections.Generic;
using Xamarin.Forms;

namespace PellaVik.Views
{
  public partial class PersonalTrainingPage : ContentPage
  {
    private sealed partial class PreviousItemTemplate
    {
      /// <summary>
      /// Ordered objects searched for style resources; entries that are not VisualElements are
      /// skipped, and a null array makes FindStyle throw while iterating.
      /// </summary>
      internal object[] parentValues;
      internal object LoadDataTemplate()
      {
        StackLayout container = new StackLayout();
        container.SetValue(View.HorizontalOptionsProperty, LayoutOptions.FillAndExpand);
        container.SetValue(View.VerticalOptionsProperty, LayoutOptions.StartAndExpand);
        container.SetValue(Xamarin.Forms.Layout.PaddingProperty, new Thickness(10.0, 0.0, 10.0, 0.0));

        Grid grid = new Grid();
        grid.SetValue(View.HorizontalOptionsProperty, LayoutOptions.FillAndExpand);
        grid.SetValue(View.VerticalOptionsProperty, LayoutOptions.StartAndExpand);
        grid.SetValue(VisualElement.BackgroundColorProperty, Color.White);
        grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1.0, GridUnitType.Star) });
        grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1.0, GridUnitType.Star) });
        // Fixed heights: 16 units for the date row and 40 for the trainer row, while the two star
        // columns share the width equally.
        grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(16.0) });
        grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(40.0) });

        Label dateLabel = new Label();
        // No row or column is set, so the label takes row 0, column 0 and spans both columns.
        dateLabel.SetValue(Grid.ColumnSpanProperty, 2);
        // The binding has no source here, so it resolves against the BindingContext the created
        // view receives; the format gives weekday, day, month, year and 12-hour time with an AM/PM
        // marker.
        dateLabel.SetBinding(Label.TextProperty, new Binding("BookingDateTime", stringFormat: "{0:ddd dd MMM yyyy hh:mm tt}"));
        dateLabel.FontSize = 12.0;
        // A missing key throws from FindStyle, so template creation fails instead of leaving the
        // label unstyled.
        dateLabel.Style = this.FindStyle("LabelPtListDateTimeStyle");
        dateLabel.SetValue(View.VerticalOptionsProperty, LayoutOptions.StartAndExpand);
        grid.Children.Add(dateLabel);

        StackLayout trainerRow = new StackLayout();
        trainerRow.SetValue(Grid.ColumnProperty, 0);
        trainerRow.SetValue(Grid.RowProperty, 1);
        trainerRow.SetValue(Grid.ColumnSpanProperty, 2);
        trainerRow.SetValue(View.HorizontalOptionsProperty, LayoutOptions.FillAndExpand);
        trainerRow.SetValue(View.VerticalOptionsProperty, LayoutOptions.CenterAndExpand);
        trainerRow.SetValue(StackLayout.SpacingProperty, 0.0);
        trainerRow.SetValue(StackLayout.OrientationProperty, StackOrientation.Horizontal);

        StackLayout trainerColumn = new StackLayout();
        trainerColumn.SetValue(StackLayout.OrientationProperty, StackOrientation.Vertical);
        trainerColumn.SetValue(View.HorizontalOptionsProperty, LayoutOptions.FillAndExpand);
        trainerColumn.SetValue(View.VerticalOptionsProperty, LayoutOptions.CenterAndExpand);

        Label trainerLabel = new Label();
        trainerLabel.SetBinding(Label.TextProperty, new Binding("Trainer"));
        trainerLabel.Style = this.FindStyle("LabelPtListTrainerNameStyle");
        trainerLabel.SetValue(View.VerticalOptionsProperty, LayoutOptions.Start);

        trainerColumn.Children.Add(trainerLabel);
        trainerRow.Children.Add(trainerColumn);
        grid.Children.Add(trainerRow);
        container.Children.Add(grid);
        return container;
      }

      /// <summary>
      /// The first parent holding the key wins, and application resources are checked only after
      /// every parent; a value that is not a Style makes the cast throw.
      /// </summary>
      private Style FindStyle(string key)
      {
        foreach (object parent in this.parentValues)
        {
          VisualElement element = parent as VisualElement;
          object value;
          if (element != null && element.Resources != null && element.Resources.TryGetValue(key, out value))
            return (Style) value;
        }
        object applicationValue;
        if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out applicationValue))
          return (Style) applicationValue;
        throw new KeyNotFoundException("StaticResource not found for key " + key);
      }
    }

    private sealed partial class UpcomingItemTemplate
    {
      internal object[] parentValues;
      /// <summary>
      /// Typed as the enclosing page class, so this template's code can reach the page's members
      /// directly.
      /// </summary>
      internal PersonalTrainingPage root;
    }
  }
}
