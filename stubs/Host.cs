// Stand-in for the iOS host's part: what the system does when a user's finger touches a view tree or drags a scroll view.
using CoreGraphics;
using Foundation;

namespace UIKit
{
    public static class Host
    {
        /// <summary>
        /// Plays one finger on the tree under root, at points in root's coordinates: the view hit at the
        /// first point gets TouchesBegan, TouchesMoved for each further point, then TouchesEnded at the last.
        /// </summary>
        public static void Finger(UIView root, params CGPoint[] points)
        {
            Finger(root, false, points);
        }

        /// <summary>As Finger, but when cancelled the system cancels the touch at the last point instead of ending it.</summary>
        public static void Finger(UIView root, bool cancelled, params CGPoint[] points)
        {
            UIEvent evt = new UIEvent();
            UIView view = root.HitTest(points[0], evt);
            if (view == null)
                return;
            view.TouchesBegan(new NSSet(new UITouch(root, points[0])), evt);
            for (int i = 1; i < points.Length; i++)
            {
                view.TouchesMoved(new NSSet(new UITouch(root, points[i])), evt);
            }
            NSSet last = new NSSet(new UITouch(root, points[points.Length - 1]));
            if (cancelled)
                view.TouchesCancelled(last, evt);
            else
                view.TouchesEnded(last, evt);
        }

        /// <summary>
        /// Plays a user's horizontal drag by fingerX points and release on a scroll view: the content follows
        /// the finger, settles on a whole page when paging, stays within the content, and deceleration ends.
        /// </summary>
        public static void Drag(UIScrollView scrollView, nfloat fingerX)
        {
            if (!scrollView.ScrollEnabled)
                return;
            nfloat x = scrollView.ContentOffset.X - fingerX;
            if (scrollView.PagingEnabled)
                x = nfloat.Round(x / scrollView.Frame.Width) * scrollView.Frame.Width;
            scrollView.ScrollTo(x, scrollView.ContentOffset.Y);
            scrollView.EndDecelerating();
        }
    }
}
