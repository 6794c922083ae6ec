/*
 * Plain record of an item holding string id, text and description.
 */
namespace PellaVik.Models
{
    public class Item
    {
        public string Id { get; set; }
        public string Text { get; set; }
        public string Description { get; set; }
    }
}
