/*
 * Plain mutable data holder for one calendar day: its column width, day number, name, date text,
 * text color and selection flag.
 */
namespace PellaVik.Views
{
    public class CalendarDate
    {
        public double ColumnWidth { get; set; }
        public int Day { get; set; }
        public string DayName { get; set; }
        public string DayDateTime { get; set; }
        public string TextColor { get; set; }
        public bool IsSelected { get; set; }
    }
}
