/*
 * Checks the drawer through its native tree: the first native subview is the main view holding
 * content, and the second is the left panel, at X -375 while closed and 0 while open. Each test
 * gets a drawer filling a 375 by 667 root with one full-size content view. Finger plays one finger
 * at y 100 through the given x values in root coordinates, so a drag's distance is its last x
 * minus its first. Menu state is read only from the panel's X.
 */
using System.Collections.Generic;
using System.Linq;
using CoreGraphics;
using Shared;
using UIKit;
using Xunit;

public class UIDrawerLayoutTests
{
    readonly ViewGroup root = new ViewGroup { Width = 375, Height = 667 };
    readonly UIDrawerLayout drawer;
    readonly View content = new View { Width = 375, Height = 667 };

    public UIDrawerLayoutTests()
    {
        Application.CurrentWidth = 375;
        Application.CurrentHeight = 667;
        drawer = new UIDrawerLayout { Width = 375, Height = 667 };
        root.AddChidren(drawer);
        drawer.AddChidren(content);
    }

    UIView Panel { get { return drawer.RealView.Subviews[1]; } }

    void Finger(params int[] xs)
    {
        Host.Finger(root.RealView, xs.Select(x => new CGPoint(x, 100)).ToArray());
    }

    [Fact]
    public void ParksThePanelOffScreenAndPutsContentInTheMainView()
    {
        // -375 is one drawer width to the left, fully off screen.
        Assert.Equal(-375, Panel.Frame.X);
        UIView mainView = content.RealView.Superview;
        Assert.Same(drawer.RealView.Subviews[0], mainView);
        Assert.Equal(new CGSize(375, 667), mainView.Frame.Size);
    }

    [Fact]
    public void KeepsOneLeftChildThatFillsThePanel()
    {
        View first = new View();
        View second = new View();
        drawer.AddLeftView(first);
        Assert.Same(Panel, first.RealView.Superview);
        // The frame is relative to the panel, so it starts at 0,0.
        Assert.Equal(new CGRect(0, 0, 375, 667), first.RealView.Frame);

        drawer.AddLeftView(second);
        // A second left view detaches the first, both natively and as Parent.
        Assert.Null(first.RealView.Superview);
        Assert.Null(first.Parent);
        Assert.Same(Panel, second.RealView.Superview);

        drawer.LeftViewRemoveAllViews();
        Assert.Null(second.RealView.Superview);
        Assert.Null(second.Parent);
    }

    [Fact]
    public void TakesImageViewsOnlyWithTheTagMinValue()
    {
        UIImageView refused = new UIImageView();
        UIImageView tagged = new UIImageView { Tag = int.MinValue };
        // These go straight to the drawer's native AddSubview; the untagged image view is refused.
        drawer.RealView.AddSubview(refused);
        drawer.RealView.AddSubview(tagged);
        Assert.Null(refused.Superview);
        Assert.Same(drawer.RealView, tagged.Superview);
    }

    [Fact]
    public void OpensAndClosesFromCode()
    {
        drawer.OpenLeftMenu();
        // Each call is made twice to show that repeating it changes nothing.
        drawer.OpenLeftMenu();
        Assert.Equal(0, Panel.Frame.X);
        drawer.CloseLeftMenu();
        drawer.CloseLeftMenu();
        Assert.Equal(-375, Panel.Frame.X);
    }

    [Fact]
    public void EdgeSwipeDragsThePanelAndOpensIt()
    {
        nfloat xBeforeRelease = 0;
        drawer.TouchAction = (view, action, point) =>
        {
            if (action == EventActions.Up)
                xBeforeRelease = Panel.Frame.X;
        };
        Finger(5, 250);
        // 5 to 250 moves 245, so the panel sits at -375 + 245 = -130 when the handler sees Up, and
        // it opens fully after that.
        Assert.Equal(-130, xBeforeRelease);
        Assert.Equal(0, Panel.Frame.X);

        drawer.CloseLeftMenu();
        // The same drag, cancelled instead of ended, returns the panel to closed.
        Host.Finger(root.RealView, true, new CGPoint(5, 100), new CGPoint(250, 100));
        Assert.Equal(-375, Panel.Frame.X);
    }

    [Fact]
    public void ChangesStateOnlyForDragsOfHalfTheWidth()
    {
        // Half of 375 is 187.5: 192 - 5 = 187 stays closed and 193 - 5 = 188 opens; from 300, 100
        // left keeps it open and 250 left closes it.
        Finger(5, 192);
        Assert.Equal(-375, Panel.Frame.X);
        Finger(5, 193);
        Assert.Equal(0, Panel.Frame.X);
        Finger(300, 200);
        Assert.Equal(0, Panel.Frame.X);
        Finger(300, 50);
        Assert.Equal(-375, Panel.Frame.X);
    }

    [Fact]
    public void ClaimsTheLeftEdgeWhileClosedAndTheRightEdgeWhileOpen()
    {
        UIView native = drawer.RealView;
        // While closed, the drawer's own view takes x 5 for the edge swipe, and content gets x 100
        // and 370; once open, x 370 goes to the drawer and x 5 to the panel.
        Assert.Same(native, native.HitTest(new CGPoint(5, 100), null));
        Assert.Same(content.RealView, native.HitTest(new CGPoint(100, 100), null));
        Assert.Same(content.RealView, native.HitTest(new CGPoint(370, 100), null));

        drawer.OpenLeftMenu();
        Assert.Same(native, native.HitTest(new CGPoint(370, 100), null));
        Assert.Same(Panel, native.HitTest(new CGPoint(5, 100), null));
    }

    [Fact]
    public void LockStopsSwipesButNotCode()
    {
        drawer.IsDrawerLockMode = true;
        // When locked, the edge point goes to content instead of the drawer.
        Assert.Same(content.RealView, drawer.RealView.HitTest(new CGPoint(5, 100), null));
        Finger(5, 250);
        Assert.Equal(-375, Panel.Frame.X);

        drawer.OpenLeftMenu();
        // A closing swipe is ignored as well, while code still opened the panel.
        Finger(300, 50);
        Assert.Equal(0, Panel.Frame.X);
    }

    [Fact]
    public void HandsEveryTouchToTheGeneralHandler()
    {
        List<EventActions> actions = new List<EventActions>();
        drawer.TouchAction = (view, action, point) => actions.Add(action);
        // The finger lands on content, not the drawer, yet all three phases reach the drawer's
        // handler.
        Finger(100, 150);
        Assert.Equal(new[] { EventActions.Down, EventActions.Move, EventActions.Up }, actions);
    }

    [Fact]
    public void TapAfterASwipeChangesNothing()
    {
        Finger(5, 250);
        drawer.CloseLeftMenu();
        // A one-point tap after an earlier swipe leaves the panel closed, so no distance from that
        // swipe carries over.
        Finger(100);
        Assert.Equal(-375, Panel.Frame.X);
    }
}
