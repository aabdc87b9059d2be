/*
 * Shows child views as horizontally scrolling pages inside a paging scroll view, with a page
 * indicator laid over the bottom of an outer container. Adding or removing children re-runs
 * ReLocation, which places the pages left to right with RowPadding at both ends and PagePadding
 * between them, then sizes the scroll content to fit. PageIndex is the one entry point for
 * changing the current page: it scrolls the view, updates the indicator and raises PageChange.
 * When a fling settles, the inner scroll view computes an index from its offset and feeds it back
 * through PageIndex. Touches on the scroll view are passed on to the layout's TouchEvent.
 */
using System;
using System.Collections.Generic;
using CoreGraphics;
using UIKit;
using Foundation;

namespace Shared
{
    public class CoverFlowLayout : ViewGroup
    {
        /// <summary>
        /// Set as realViewGroup; its subviews are the pages that ReLocation and PageIndex position
        /// by array index.
        /// </summary>
        readonly MyCoverFlowLayout iosUIScrolView;
        readonly UIPageControl iosUIPageControl;
        /// <summary>
        /// Raised with the layout and the new index only when PageIndex actually changes value.
        /// </summary>
        public Action<CoverFlowLayout, int> PageChange;
        public CoverFlowLayout()
        {
            viewGroup = new UIView();

            // Disabled so tapping the dots cannot change pages; it only mirrors PageIndex.
            iosUIPageControl = new UIPageControl { Enabled = false };
            iosUIScrolView = new MyCoverFlowLayout(this);
            realViewGroup = iosUIScrolView;

            // Only the height is fixed here; the Width and Height setters later stretch the
            // indicator across the view and pin it to the bottom.
            CGRect frame = iosUIPageControl.Frame;
            frame.Height = 16;
            iosUIPageControl.Frame = frame;

            iosUIScrolView.PagingEnabled = true;
            iosUIScrolView.ShowsHorizontalScrollIndicator = false;
            viewGroup.AddSubview(iosUIScrolView);
            viewGroup.AddSubview(iosUIPageControl);

            _PagePadding = Application.GetRealWidth(41);
            _RowPadding = Application.GetRealWidth(108);
        }

        int _PagePadding;
        public int PagePadding
        {
            get { return _PagePadding; }
            set
            {
                _PagePadding = value;
                ReLocation();
            }
        }

        int _RowPadding;
        public int RowPadding
        {
            get { return _RowPadding; }
            set
            {
                _RowPadding = value;
                ReLocation();
            }
        }

        public bool IsShowPoint
        {
            get { return !iosUIPageControl.Hidden; }
            set { iosUIPageControl.Hidden = !value; }
        }
        public bool ScrollEnabled
        {
            get { return iosUIScrolView.ScrollEnabled; }
            set { iosUIScrolView.ScrollEnabled = value; }
        }

        int pageIndex;
        public int PageIndex
        {
            get { return pageIndex; }
            set
            {
                // Out-of-range values are ignored and leave the index unchanged, and with no
                // children every value is out of range.
                if (value < 0 || ChildrenCount <= value)
                    return;

                int oldIndex = pageIndex;
                pageIndex = value;

                // The index is stored even when refreshing is not allowed, but nothing scrolls and
                // no event fires.
                if (!IsCanRefresh)
                    return;

                CGSize size = this.iosUIScrolView.Frame.Size;
                CGRect rect = new CGRect(pageIndex * size.Width, 0, size.Width, size.Height);
                // Page 0 scrolls to the origin. Later pages scroll so the visible rect starts
                // RowPadding to the left of that page's subview, which gives the page the same
                // left margin as the first one. For example, with RowPadding 108, PagePadding 41
                // and 200-wide pages, page 1 sits at x 349, so the rect starts at 241.
                if (pageIndex != 0)
                {
                    nfloat x = this.iosUIScrolView.Subviews[pageIndex].Frame.X - _RowPadding;
                    rect = new CGRect(x, 0, size.Width, size.Height);
                    System.Console.WriteLine(string.Format("CGRect xx-------{0}", x));
                }
                System.Console.WriteLine(string.Format("pageIndex xx-------{0}", pageIndex));

                this.iosUIScrolView.ScrollRectToVisible(rect, false);
                // The indicator and PageChange react only to a real change, so assigning the same
                // index again just re-scrolls.
                if (oldIndex != pageIndex)
                {
                    iosUIPageControl.CurrentPage = pageIndex;
                    PageChange?.Invoke(this, pageIndex);
                }
            }
        }

        public override void AddChidren(View view)
        {
            base.AddChidren(view);
            // The number of dots follows the child count before the pages are repositioned.
            iosUIPageControl.Pages = ChildrenCount;
            ReLocation();
        }

        /// <summary>
        /// Only X is assigned; each page keeps its own width and height. Example: RowPadding 108,
        /// PagePadding 41 and two 200-wide pages give X values of 108 and 349, and a content width
        /// of 549 + 108 = 657.
        /// </summary>
        public virtual void ReLocation()
        {
            if (this.iosUIScrolView.Subviews.Length == 0)
            {
                return;
            }

            CGRect temp_0 = this.iosUIScrolView.Subviews[0].Frame;
            temp_0.X = _RowPadding;
            this.iosUIScrolView.Subviews[0].Frame = temp_0;

            for (int i = 1; i < this.iosUIScrolView.Subviews.Length; i++)
            {
                CGRect temp_i = this.iosUIScrolView.Subviews[i].Frame;
                temp_i.X = this.iosUIScrolView.Subviews[i - 1].Frame.Right + _PagePadding;
                this.iosUIScrolView.Subviews[i].Frame = temp_i;
            }
            // The content height equals the scroll view's height, so scrolling is horizontal only.
            iosUIScrolView.ContentSize = new CGSize(this.iosUIScrolView.Subviews[this.iosUIScrolView.Subviews.Length - 1].Frame.Right + _RowPadding, this.iosUIScrolView.Frame.Height);
        }
        public override int Width
        {
            get { return base.Width; }
            set
            {
                base.Width = value;

                if (!IsCanRefresh)
                    return;

                CGRect frame = iosUIPageControl.Frame;
                frame.Width = Width;
                iosUIPageControl.Frame = frame;
            }
        }
        public override int Height
        {
            get { return base.Height; }
            set
            {
                base.Height = value;

                if (!IsCanRefresh)
                    return;

                CGRect frame = iosUIPageControl.Frame;
                // Bottom-aligns the 16-point indicator inside the new height.
                frame.Y = Height - frame.Height;
                iosUIPageControl.Frame = frame;
            }
        }

        internal override void Remove(View view)
        {
            base.Remove(view);
            ReLocation();
            // Jumps to the last remaining page; when no children are left, the resulting -1 is
            // rejected by the PageIndex setter.
            PageIndex = ChildrenCount - 1;
            iosUIPageControl.Pages = ChildrenCount;
            iosUIPageControl.CurrentPage = PageIndex;
        }
        public override void RemoveAll()
        {
            base.RemoveAll();
            ReLocation();
            iosUIPageControl.Pages = 0;
            PageIndex = 0;
            iosUIPageControl.CurrentPage = 0;
        }
        public override void RemoveAt(int index)
        {
            // Routes through Remove so the relayout and indicator updates happen in the same way.
            Remove(viewList[index]);
        }

        class MyCoverFlowLayout : UIScrollView
        {
            /// <summary>
            /// Weak back-reference to the owning layout; the null-conditional calls below skip
            /// forwarding once it is gone.
            /// </summary>
            [Weak]
            CoverFlowLayout CoverFlowLayout;

            public MyCoverFlowLayout(CoverFlowLayout CoverFlowLayout)
            {
                this.CoverFlowLayout = CoverFlowLayout;
                DecelerationEnded += (s, e) =>
                {
                    // Estimates the page as the offset divided by one page step, where a step is
                    // taken as the frame width minus RowPadding, then rounds. Example: a 375 frame
                    // and RowPadding 108 give a step of 267, so an offset of 540 yields 2.02,
                    // which is page 2. Assigning PageIndex then snaps the view to that page's
                    // exact position.
                    int pageIndex = System.Convert.ToInt32(ContentOffset.X / (Frame.Width - this.CoverFlowLayout._RowPadding));

                    if (this.CoverFlowLayout.PageIndex != pageIndex)
                    {
                        this.CoverFlowLayout.PageIndex = pageIndex;

                        System.Console.WriteLine(string.Format("pageIndex-------{0}", pageIndex));
                    }
                };
            }

            public override void TouchesBegan(NSSet touches, UIEvent evt)
            {
                // The location is in scroll-view coordinates, so it includes the current content
                // offset.
                CoverFlowLayout?.TouchEvent(EventActions.Down, (touches.AnyObject as UITouch).LocationInView(this));
            }
            public override void TouchesMoved(NSSet touches, UIEvent evt)
            {
                CoverFlowLayout?.TouchEvent(EventActions.Move, (touches.AnyObject as UITouch).LocationInView(this));
            }
            public override void TouchesEnded(NSSet touches, UIEvent evt)
            {
                CoverFlowLayout?.TouchEvent(EventActions.Up, (touches.AnyObject as UITouch).LocationInView(this));
            }
            public override void TouchesCancelled(NSSet touches, UIEvent evt)
            {
                CoverFlowLayout?.TouchEvent(EventActions.Cancel, (touches.AnyObject as UITouch).LocationInView(this));
            }

            public override void AddSubview(UIView view)
            {
                // Rejects plain UIImageView subviews unless their Tag is int.MinValue, and any
                // view whose description contains UIScrollViewScrollIndicator. This keeps them out
                // of the Subviews array that ReLocation and PageIndex index into.
                if (view.GetType() == typeof(UIImageView) && view.Tag != int.MinValue)
                {
                    return;
                }
                if (view.ToString().Contains("UIScrollViewScrollIndicator"))
                {
                    return;
                }
                base.AddSubview(view);
            }
        }
    }
}
