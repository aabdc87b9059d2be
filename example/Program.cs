// Uses both controls as an app would, with the stand-in host playing a user's edge swipe and carousel swipe.
using System;
using CoreGraphics;
using Shared;
using UIKit;

Application.CurrentWidth = 375;
Application.CurrentHeight = 667;
ViewGroup root = new ViewGroup { Width = 375, Height = 667 };

UIDrawerLayout drawer = new UIDrawerLayout { Width = 375, Height = 667 };
root.AddChidren(drawer);
drawer.AddChidren(new View { Width = 375, Height = 667 });
View left = new View();
drawer.AddLeftView(left);
// The left view's native view sits in the drawer's panel, at X -375 while the drawer is closed.
Console.WriteLine("Left panel X before the edge swipe: {0}", left.RealView.Superview.Frame.X);
// A 245-point drag, over half the 375 width, opens the panel, so the next line prints 0.
Host.Finger(root.RealView, new CGPoint(5, 100), new CGPoint(250, 100));
Console.WriteLine("Left panel X after the edge swipe: {0}", left.RealView.Superview.Frame.X);
drawer.CloseLeftMenu();

CoverFlowLayout carousel = new CoverFlowLayout { Width = 375, Height = 300 };
root.AddChidren(carousel);
for (int i = 0; i < 3; i++)
{
    carousel.AddChidren(new View { Width = 301, Height = 300 });
}
carousel.PageChange = (layout, page) => Console.WriteLine("PageChange: page {0}", page);
carousel.PageIndex = 2;
// Dragging 200 right from page 2 at offset 630 gives 430, which rounds to page 1 at 315;
// PageChange and the last line both report 1.
Host.Drag((UIScrollView)carousel.RealView.Subviews[0], 200);
Console.WriteLine("Page reached by the swipe: {0}", carousel.PageIndex);
