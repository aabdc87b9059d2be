// Base of the app's views: wraps a native view, its size and its place in a ViewGroup, and hands touches on.
using System;
using CoreGraphics;
using UIKit;

namespace Shared
{
    public class View
    {
        protected UIView uiView = new UIView();
        public UIView RealView { get { return uiView; } }
        public ViewGroup Parent { get; set; }
        public bool IsCanRefresh { get { return Parent != null; } }
        public Action<View, EventActions, CGPoint> TouchAction;

        public virtual int Width
        {
            get { return (int)uiView.Frame.Width; }
            set { Resize(uiView, value, Height); }
        }

        public virtual int Height
        {
            get { return (int)uiView.Frame.Height; }
            set { Resize(uiView, Width, value); }
        }

        internal static void Resize(UIView view, int width, int height)
        {
            CGRect frame = view.Frame;
            frame.Width = width;
            frame.Height = height;
            view.Frame = frame;
        }

        /// <summary>
        /// The general touch handler, to which the controls forward every touch; it hands the touch on to TouchAction.
        /// </summary>
        public void TouchEvent(EventActions eventAction, CGPoint point)
        {
            TouchAction?.Invoke(this, eventAction, point);
        }
    }
}
