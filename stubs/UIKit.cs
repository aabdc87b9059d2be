// Stand-in for Xamarin.iOS UIKit (not served by any registry, cannot run here): the views, touches and
// scrolling that src/ uses, with UIKit's hit testing, responder chain and scroll clamping.
using System;
using System.Collections.Generic;
using CoreAnimation;
using CoreGraphics;
using Foundation;

namespace UIKit
{
    public class UIView
    {
        readonly List<UIView> subviews = new List<UIView>();

        public CGRect Frame { get; set; }
        public UIView Superview { get; private set; }
        public UIView[] Subviews { get { return subviews.ToArray(); } }
        public CALayer Layer { get; } = new CALayer();
        public UIColor BackgroundColor { get; set; }
        public nint Tag { get; set; }
        public bool Hidden { get; set; }

        // Origin of the view's own coordinates: a scroll view's content offset, else zero.
        internal virtual CGPoint BoundsOrigin { get { return new CGPoint(); } }

        public virtual void AddSubview(UIView view)
        {
            view.RemoveFromSuperview();
            subviews.Add(view);
            view.Superview = this;
        }

        public void RemoveFromSuperview()
        {
            Superview?.subviews.Remove(this);
            Superview = null;
        }

        public virtual bool PointInside(CGPoint point, UIEvent uievent)
        {
            return point.X >= BoundsOrigin.X && point.X < BoundsOrigin.X + Frame.Width
                && point.Y >= BoundsOrigin.Y && point.Y < BoundsOrigin.Y + Frame.Height;
        }

        public virtual UIView HitTest(CGPoint point, UIEvent uievent)
        {
            // Only Hidden is checked here; UIKit's hit test also skips views whose user
            // interaction is off or whose alpha is below 0.01.
            if (Hidden || !PointInside(point, uievent))
                return null;
            for (int i = subviews.Count - 1; i >= 0; i--)
            {
                UIView view = subviews[i];
                UIView hit = view.HitTest(new CGPoint(point.X - view.Frame.X + view.BoundsOrigin.X, point.Y - view.Frame.Y + view.BoundsOrigin.Y), uievent);
                if (hit != null)
                    return hit;
            }
            return this;
        }

        // A point in this view's coordinates, in those of the topmost view above it.
        internal CGPoint ToWindow(CGPoint point)
        {
            for (UIView view = this; view.Superview != null; view = view.Superview)
            {
                point = new CGPoint(point.X + view.Frame.X - view.BoundsOrigin.X, point.Y + view.Frame.Y - view.BoundsOrigin.Y);
            }
            return point;
        }

        // Touches a view does not handle go up the responder chain to its superview.
        public virtual void TouchesBegan(NSSet touches, UIEvent evt)
        {
            Superview?.TouchesBegan(touches, evt);
        }

        public virtual void TouchesMoved(NSSet touches, UIEvent evt)
        {
            Superview?.TouchesMoved(touches, evt);
        }

        public virtual void TouchesEnded(NSSet touches, UIEvent evt)
        {
            Superview?.TouchesEnded(touches, evt);
        }

        public virtual void TouchesCancelled(NSSet touches, UIEvent evt)
        {
            Superview?.TouchesCancelled(touches, evt);
        }
    }

    public class UIImageView : UIView
    {
    }

    public class UIScrollView : UIView
    {
        public CGPoint ContentOffset { get; set; }
        public CGSize ContentSize { get; set; }
        public bool PagingEnabled { get; set; }
        public bool ShowsHorizontalScrollIndicator { get; set; } = true;
        public bool ScrollEnabled { get; set; } = true;
        public event EventHandler DecelerationEnded;

        internal override CGPoint BoundsOrigin { get { return ContentOffset; } }

        /// <summary>
        /// The animated argument is ignored: the offset changes at once, where UIKit animates the
        /// scroll when it is true.
        /// </summary>
        public void ScrollRectToVisible(CGRect rect, bool animated)
        {
            ScrollTo(Nearest(ContentOffset.X, rect.X, rect.Right, Frame.Width), Nearest(ContentOffset.Y, rect.Y, rect.Y + rect.Height, Frame.Height));
        }

        // The least move of an offset that shows start to end, the start first where both can't be shown.
        static nfloat Nearest(nfloat offset, nfloat start, nfloat end, nfloat visible)
        {
            if (end > offset + visible)
                offset = end - visible;
            if (start < offset)
                offset = start;
            return offset;
        }

        // Sets the offset, kept within the content.
        internal void ScrollTo(nfloat x, nfloat y)
        {
            ContentOffset = new CGPoint(Within(x, ContentSize.Width - Frame.Width), Within(y, ContentSize.Height - Frame.Height));
        }

        static nfloat Within(nfloat value, nfloat max)
        {
            return nfloat.Clamp(value, 0, nfloat.Max(0, max));
        }

        internal void EndDecelerating()
        {
            DecelerationEnded?.Invoke(this, EventArgs.Empty);
        }
    }

    public class UIPageControl : UIView
    {
        public bool Enabled { get; set; } = true;

        nint _Pages;
        public nint Pages
        {
            get { return _Pages; }
            set
            {
                _Pages = value;
                CurrentPage = _CurrentPage;
            }
        }

        nint _CurrentPage;
        public nint CurrentPage
        {
            get { return _CurrentPage; }
            set { _CurrentPage = Math.Max(0, Math.Min(value, _Pages - 1)); }
        }
    }

    public class UIColor
    {
        readonly int red, green, blue, alpha;

        UIColor(int red, int green, int blue, int alpha)
        {
            this.red = red;
            this.green = green;
            this.blue = blue;
            this.alpha = alpha;
        }

        public static UIColor FromRGBA(int red, int green, int blue, int alpha)
        {
            return new UIColor(red, green, blue, alpha);
        }
    }

    public class UITouch : NSObject
    {
        readonly CGPoint windowPoint;

        internal UITouch(UIView root, CGPoint point)
        {
            windowPoint = root.ToWindow(point);
        }

        /// <summary>
        /// A null view throws here, while UIKit then gives the point in window coordinates.
        /// </summary>
        public CGPoint LocationInView(UIView view)
        {
            CGPoint origin = view.ToWindow(new CGPoint());
            return new CGPoint(windowPoint.X - origin.X, windowPoint.Y - origin.Y);
        }
    }

    public class UIEvent
    {
    }
}
