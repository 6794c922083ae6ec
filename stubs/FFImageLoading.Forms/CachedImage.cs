// Stand-in for FFImageLoading.Forms (not served here): CachedImage is a plain Image that keeps
// its downsampling flag and transformations; nothing is cached or transformed.
using System.Collections.Generic;
using FFImageLoading.Work;
using Xamarin.Forms;

namespace FFImageLoading.Forms
{
    public class CachedImage : Image
    {
        public bool DownsampleToViewSize { get; set; }

        public List<ITransformation> Transformations { get; set; } = new List<ITransformation>();
    }

    public class ImageSourceConverter : TypeConverter
    {
        public override object ConvertFromInvariantString(string value) =>
            new Xamarin.Forms.ImageSourceConverter().ConvertFromInvariantString(value);
    }
}

namespace FFImageLoading.Work
{
    public interface ITransformation
    {
    }
}

namespace FFImageLoading.Transformations
{
    public class CircleTransformation : FFImageLoading.Work.ITransformation
    {
    }
}
