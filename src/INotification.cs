/*
 * Contract for raising a notification from a title and a message.
 */
namespace PellaVik
{
    public interface INotification
    {
        void CreateNotification(string title, string message);
    }
}
