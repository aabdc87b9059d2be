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
        Assert.Equal(-375, Panel.Frame.X);
        UIView mainView = content.RealView.Superview;
        Assert.Same(drawer.RealView.Subviews[0], mainView);
        Assert.Equal(new CGSize(375, 667), mainView.Frame.Size);
    }
}
