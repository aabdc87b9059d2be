// A view that holds child views: the outer native view is its own, the children go into realViewGroup.
using System.Collections.Generic;
using UIKit;

namespace Shared
{
    public class ViewGroup : View
    {
        /// <summary>
        /// Native view the children go into; the constructor makes it the outer view, and replacing
        /// the outer view through viewGroup leaves this one as an inner view.
        /// </summary>
        protected UIView realViewGroup;
        protected List<View> viewList = new List<View>();

        protected UIView viewGroup
        {
            get { return uiView; }
            set { uiView = value; }
        }

        public ViewGroup()
        {
            realViewGroup = uiView;
        }

        public int ChildrenCount { get { return viewList.Count; } }

        public override int Width
        {
            get { return base.Width; }
            set
            {
                base.Width = value;
                ResizeRealViewGroup();
            }
        }

        public override int Height
        {
            get { return base.Height; }
            set
            {
                base.Height = value;
                ResizeRealViewGroup();
            }
        }

        void ResizeRealViewGroup()
        {
            // When inner and outer are the same view, the base setter has already sized it;
            // otherwise the inner view is given the outer size.
            if (realViewGroup != viewGroup)
                Resize(realViewGroup, Width, Height);
        }

        /// <summary>
        /// Parent is set and the native view placed before the size self-assignments, so overridden
        /// Width and Height setters rerun with both in place.
        /// </summary>
        public virtual void AddChidren(View view)
        {
            view.Parent = this;
            viewList.Add(view);
            realViewGroup.AddSubview(view.RealView);
            // Sizes applied before the child had a parent take effect now.
            view.Width = view.Width;
            view.Height = view.Height;
        }

        internal virtual void Remove(View view)
        {
            viewList.Remove(view);
            view.RealView.RemoveFromSuperview();
            view.Parent = null;
        }

        public virtual void RemoveAll()
        {
            // A copy is walked because Remove takes each view out of viewList, which would break
            // enumeration of the list itself.
            foreach (View view in viewList.ToArray())
            {
                Remove(view);
            }
        }

        public virtual void RemoveAt(int index)
        {
            Remove(viewList[index]);
        }
    }
}
