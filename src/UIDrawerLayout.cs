/*
 * Builds a side drawer: a clipping root view holds the main content view and, above it, a
 * full-screen translucent panel parked off-screen to the left. OpenLeftMenu and CloseLeftMenu move
 * the panel straight to its open or closed X, while an edge swipe drags it there by hand. The
 * inner root view claims touches in a 10-point strip at the left edge when the drawer is closed,
 * or at the right edge when it is open, and forwards each touch to both TouchEvent and
 * DrawerTouchEvent. DrawerTouchEvent tracks the horizontal drag, slides the panel through
 * MoveLeftView, and on release opens, closes or snaps back depending on how far the finger
 * travelled. The open and lock flags are mirrored into the root view, which needs them for hit
 * testing.
 */
using CoreGraphics;
using Foundation;
using System;
using UIKit;

namespace Shared
{
    public class UIDrawerLayout : ViewGroup
    {
        UIView leftView;
        UIView mainView;
        /// <summary>
        /// The root is stored in uiView; this property casts it back to the inner drawer view.
        /// </summary>
        private MyUIDrawerLayout mUIDrawerLayout
        {
            get { return uiView as MyUIDrawerLayout; }
            set { uiView = value; }
        }

        public UIDrawerLayout()
        {
            mUIDrawerLayout = new MyUIDrawerLayout(this);
            viewGroup = mUIDrawerLayout;

            mainView = new UIView();
            // mainView is added before leftView, so the panel draws on top of the main content.
            realViewGroup = mainView;
            viewGroup.AddSubview(realViewGroup);
            // Clipping stops the parked panel from drawing outside the root's bounds.
            viewGroup.Layer.MasksToBounds = true;

            leftView = new UIView();
            CGRect frame = leftView.Frame;
            frame.Y = 0;
            frame.X = 0;
            frame.Width = Application.CurrentWidth;
            frame.Height = Application.CurrentHeight;
            // Parks the panel one full screen width to the left; its size comes from Application,
            // not from the root's frame.
            frame.X = -Application.CurrentWidth;
            leftView.Frame = frame;
            leftView.BackgroundColor = UIColor.FromRGBA(0, 0, 0, 99);
            viewGroup.AddSubview(leftView);
        }

        View leftChildView;
        public void AddLeftView(View view)
        {
            if (view == null)
                return;
            // The panel holds only one child; any previous one is detached first.
            LeftViewRemoveAllViews();
            view.Parent = this;
            leftChildView = view;

            // The child fills the whole panel, placed at the panel's origin with the panel's size.
            CGRect temp = leftView.Frame;
            temp.X = 0;
            temp.Y = 0;
            leftChildView.RealView.Frame = temp;
            leftView.AddSubview(leftChildView.RealView);
        }

        public void LeftViewRemoveAllViews()
        {
            if (leftChildView == null)
                return;
            if (leftChildView.RealView.Superview != null)
            {
                leftChildView.RealView.RemoveFromSuperview();
            }
            leftChildView.Parent = null;
        }

        bool _IsDrawerLockMode = false;
        public bool IsDrawerLockMode
        {
            get { return _IsDrawerLockMode; }
            set
            {
                _IsDrawerLockMode = value;
                // Mirrored so the root's HitTest stops claiming edge touches while the drawer is
                // locked.
                mUIDrawerLayout.IsDrawerLockMode = _IsDrawerLockMode;
            }
        }

        bool _IsDrawerOpen = false;
        /// <summary>
        /// Private: changed only by OpenLeftMenu, CloseLeftMenu and a completed drag. The setter
        /// mirrors the value so HitTest knows which edge to watch.
        /// </summary>
        bool IsDrawerOpen
        {
            get { return _IsDrawerOpen; }
            set
            {
                _IsDrawerOpen = value;
                mUIDrawerLayout.IsDrawerOpen = _IsDrawerOpen;
            }
        }

        public void OpenLeftMenu()
        {
            // Does nothing when the drawer is already open, so the log line and frame change run
            // once per state change.
            if (!IsDrawerOpen)
            {
                IsDrawerOpen = true;
                ShowLeftView(IsDrawerOpen);
                Console.WriteLine("OpenLeftMenu-------");
            }
        }

        public void CloseLeftMenu()
        {
            if (IsDrawerOpen)
            {
                IsDrawerOpen = false;
                ShowLeftView(IsDrawerOpen);
                Console.WriteLine("CloseLeftMenu-------");
            }
        }

        void ShowLeftView(bool bShow)
        {
            CGRect temp2 = leftView.Frame;
            // The closed position is one root-view width to the left of the origin.
            temp2.X = bShow ? 0 : -mUIDrawerLayout.Frame.Size.Width;
            leftView.Frame = temp2;
        }


        /// <summary>
        /// offsetX is the finger offset since touch down. An open drawer follows only leftward drags and
        /// a closed one only rightward drags, so the panel never goes past fully open or fully
        /// closed.
        /// </summary>
        public void MoveLeftView(nfloat offsetX)
        {
            if (IsDrawerOpen)
            {
                if (offsetX < 0)
                {
                    CGRect temp2 = leftView.Frame;
                    temp2.X = 0 + offsetX;
                    leftView.Frame = temp2;
                }

            }
            else
            {
                if (offsetX > 0)
                {
                    CGRect temp2 = leftView.Frame;
                    // Example: with a 375-wide root and a 100-point rightward drag, X becomes
                    // -275, so 100 points of the panel show.
                    temp2.X = -mUIDrawerLayout.Frame.Size.Width + offsetX;
                    leftView.Frame = temp2;
                }
            }
        }

        /// <summary>
        /// Snaps the panel back to the position of the current state after a drag that was too
        /// short or was cancelled.
        /// </summary>
        public void ResetView()
        {
            CGRect temp2 = leftView.Frame;
            if (IsDrawerOpen)
            {
                temp2.X = 0;
                System.Console.WriteLine("Reset Open");
            }
            else
            {
                temp2.X = -mUIDrawerLayout.Frame.Size.Width;
                System.Console.WriteLine("Reset CLOSE");
            }
            leftView.Frame = temp2;
        }

        nfloat mLastX;
        nfloat mLastY;
        /// <summary>
        /// Compared squared in moveWithPoint, so any horizontal movement up to 3 points is ignored.
        /// </summary>
        int mTouchSlop = 3;
        nfloat deltaX;
        void DrawerTouchEvent(EventActions eventAction, CGPoint point)
        {
            // While locked, drags neither move the panel nor change its state.
            if (_IsDrawerLockMode)
                return;
            switch (eventAction)
            {
                case EventActions.Down:
                    // Records the drag origin; deltaX is cleared so an Up with no Move snaps back
                    // instead of reusing an old drag.
                    mLastX = point.X;
                    mLastY = point.Y;
                    deltaX = 0;
                    System.Console.WriteLine(string.Format("DrawerLayout:EventActions.Down XXX{0}", mLastX));
                    break;
                case EventActions.Move:
                    moveWithPoint(point);
                    break;
                case EventActions.Up:
                    System.Console.WriteLine(string.Format("DrawerLayout:EventActions.Down deltaX{0}   WWW:{1} ", deltaX, mUIDrawerLayout.Frame.Size.Width));

                    // The threshold is half the root width. Example: with a 375 root, a 200-point
                    // drag to the right opens the drawer, while a 100-point drag calls ResetView.
                    if (Math.Abs(deltaX) >= (mUIDrawerLayout.Frame.Size.Width / 2))
                    {
                        if (deltaX > 0)
                        {
                            System.Console.WriteLine("DrawerOpen");
                            IsDrawerOpen = true;
                            ShowLeftView(IsDrawerOpen);
                        }
                        else
                        {
                            System.Console.WriteLine("Drawer CLOSE");
                            IsDrawerOpen = false;
                            ShowLeftView(IsDrawerOpen);
                        }
                    }
                    else
                    {
                        ResetView();
                    }

                    System.Console.WriteLine("DrawerLayout:EventActions.Up");
                    break;
                case EventActions.Cancel:
                    // A cancelled touch always snaps back without changing the open state.
                    ResetView();
                    break;
            }
        }

        void moveWithPoint(CGPoint movePoint)
        {
            nfloat moveX = movePoint.X;
            // Measured from the Down point rather than from the previous move, so MoveLeftView
            // receives the total offset. It is stored before the slop check, so Up sees it even
            // for small moves.
            deltaX = moveX - mLastX;

            if (deltaX * deltaX > mTouchSlop * mTouchSlop)
            {
                if (IsDrawerOpen)
                {
                    //向 左
                    MoveLeftView(deltaX);
                }
                else
                {
                    //向右
                    if (mLastX < 10)
                    {
                        // A closed drawer follows the finger only if the touch began within 10
                        // points of the left edge, the same strip HitTest claims.
                        MoveLeftView(deltaX);
                    }
                    else
                    {
                        // Zeroed so that releasing after a drag that started elsewhere falls below
                        // the threshold and resets the panel.
                        deltaX = 0;
                    }
                }
            }
        }

        class MyUIDrawerLayout : UIView
        {
            /// <summary>
            /// Copies of the outer layout's flags, read by HitTest.
            /// </summary>
            public bool IsDrawerOpen = false;
            public bool IsDrawerLockMode = false;
            [Weak]
            internal UIDrawerLayout mUIDrawerLayout;

            public MyUIDrawerLayout(UIDrawerLayout mUIDrawerLayout)
            {
                this.mUIDrawerLayout = mUIDrawerLayout;
            }

            public override UIView HitTest(CGPoint point, UIEvent uievent)
            {
                // Claims the touch for this root view, and so for its Touches overrides, when it
                // lands in the 10-point edge strip that matches the drawer state.
                if (!IsDrawerLockMode && PointInside(point, uievent))
                {
                    if (IsDrawerOpen)
                    {
                        if (point.X > this.Frame.Size.Width - 10)
                        {
                            return this;
                        }
                    }
                    else
                    {
                        if (point.X < 10)
                        {
                            return this;
                        }
                    }

                }

                // Outside the strip, or while locked, normal hit testing lets subviews receive the
                // touch.
                return base.HitTest(point, uievent);
            }

            public override void TouchesBegan(NSSet touches, UIEvent evt)
            {
                System.Console.WriteLine("MyUIDrawerLayout:TouchesBegan");
                // Every phase goes to both the generic touch handler and the drawer logic, using
                // the same location in root-view coordinates.
                mUIDrawerLayout?.TouchEvent(EventActions.Down, (touches.AnyObject as UITouch).LocationInView(this));
                mUIDrawerLayout?.DrawerTouchEvent(EventActions.Down, (touches.AnyObject as UITouch).LocationInView(this));
            }
            public override void TouchesMoved(NSSet touches, UIEvent evt)
            {
                mUIDrawerLayout?.TouchEvent(EventActions.Move, (touches.AnyObject as UITouch).LocationInView(this));
                mUIDrawerLayout?.DrawerTouchEvent(EventActions.Move, (touches.AnyObject as UITouch).LocationInView(this));
            }
            public override void TouchesEnded(NSSet touches, UIEvent evt)
            {
                mUIDrawerLayout?.TouchEvent(EventActions.Up, (touches.AnyObject as UITouch).LocationInView(this));
                mUIDrawerLayout?.DrawerTouchEvent(EventActions.Up, (touches.AnyObject as UITouch).LocationInView(this));
                System.Console.WriteLine("MyUIDrawerLayout:TouchesEnded");
            }
            public override void TouchesCancelled(NSSet touches, UIEvent evt)
            {
                mUIDrawerLayout?.TouchEvent(EventActions.Cancel, (touches.AnyObject as UITouch).LocationInView(this));
                mUIDrawerLayout?.DrawerTouchEvent(EventActions.Cancel, (touches.AnyObject as UITouch).LocationInView(this));
            }

            public override void AddSubview(UIView view)
            {
                // Plain UIImageView subviews are dropped unless their Tag is int.MinValue.
                if (view.GetType() == typeof(UIImageView) && view.Tag != int.MinValue)
                {
                    return;
                }
                base.AddSubview(view);
            }


        }
    }
}
