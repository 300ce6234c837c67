// Stand-in for FFImageLoading.Transformations: the shapes are kept; nothing draws them off a device.
using FFImageLoading.Work;

namespace FFImageLoading.Transformations
{
    public class CircleTransformation : ITransformation
    {
    }

    public class RoundedTransformation : ITransformation
    {
        public double Radius { get; set; }
        public double BorderSize { get; set; }
        public string BorderHexColor { get; set; }
    }
}
