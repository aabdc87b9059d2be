// The screen's size, set by the app at start, and widths scaled from the app's 1080-wide design to it.
namespace Shared
{
    public static class Application
    {
        public static int CurrentWidth { get; set; }
        public static int CurrentHeight { get; set; }

        public static int GetRealWidth(int width)
        {
            return width * CurrentWidth / 1080;
        }
    }
}
