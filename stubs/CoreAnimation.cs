// Stand-in for Xamarin.iOS CoreAnimation (not served by any registry, cannot run here): the layer flag src/ sets.
namespace CoreAnimation
{
    public class CALayer
    {
        public bool MasksToBounds { get; set; }
    }
}
