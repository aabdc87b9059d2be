// Stand-in for Xamarin.iOS CoreGraphics (not served by any registry, cannot run here): the geometry types src/ uses.
namespace CoreGraphics
{
    public struct CGPoint
    {
        public CGPoint(nfloat x, nfloat y)
        {
            X = x;
            Y = y;
        }

        public nfloat X { get; set; }
        public nfloat Y { get; set; }
    }

    public struct CGSize
    {
        public CGSize(nfloat width, nfloat height)
        {
            Width = width;
            Height = height;
        }

        public nfloat Width { get; set; }
        public nfloat Height { get; set; }
    }

    public struct CGRect
    {
        public CGRect(nfloat x, nfloat y, nfloat width, nfloat height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }

        public nfloat X { get; set; }
        public nfloat Y { get; set; }
        public nfloat Width { get; set; }
        public nfloat Height { get; set; }
        /// <summary>
        /// Size is read-only in this stub, unlike Xamarin's CGRect, where setting it changes Width
        /// and Height.
        /// </summary>
        public CGSize Size { get { return new CGSize(Width, Height); } }
        public nfloat Right { get { return X + Width; } }
    }
}
