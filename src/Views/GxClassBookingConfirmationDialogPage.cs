using PellaVik.ResponseModels;

namespace PellaVik.Views
{
    /// <summary>
    /// The booking confirmation dialog shown after a class is booked. View Bookings also removes
    /// the class confirmation page below it, so it lands back on GxClassPage.
    /// </summary>
    public class GxClassBookingConfirmationDialogPage : PersonalTrainingConfirmationDialogPage
    {
        public GxClassBookingConfirmationDialogPage(GxSlotList gxSlotList) : base(3)
        {
        }
    }
}
