/*
 * Holds a display name and an image source string, set by the constructor and changeable
 * afterwards.
 */
namespace Lordalia.Portable.ViewModels
{
    public class BusinessObject
    {
        public BusinessObject(string name, string imageSource)
        {
            this.Name = name;
            this.ImageSource = imageSource;
        }

        public string Name { get; set; }
        public string ImageSource { get; set; }
    }
}
