/*
 * Checks the carousel through its native tree: the scroll view holding the pages is its first
 * native subview and the page dots are its second. Every page number passed to PageChange is
 * collected in changes. Each test builds a fresh 375 by 300 carousel with the screen set to 375 by
 * 667. Tests that first add it to root cover what the carousel does only once it has a parent.
 * Swipes are played with Host.Drag and touches with Host.Finger.
 */
using System.Collections.Generic;
using System.Linq;
using CoreGraphics;
using Shared;
using UIKit;
using Xunit;

public class CoverFlowLayoutTests
{
    readonly ViewGroup root = new ViewGroup { Width = 375, Height = 667 };
    readonly CoverFlowLayout carousel;
    readonly List<int> changes = new List<int>();

    public CoverFlowLayoutTests()
    {
        Application.CurrentWidth = 375;
        Application.CurrentHeight = 667;
        carousel = new CoverFlowLayout { Width = 375, Height = 300 };
        carousel.PageChange = (layout, page) => changes.Add(page);
    }

    UIScrollView ScrollView { get { return (UIScrollView)carousel.RealView.Subviews[0]; } }
    UIPageControl Dots { get { return (UIPageControl)carousel.RealView.Subviews[1]; } }
    /// <summary>
    /// X of each page's native view in the scroll content, in the order the pages were added.
    /// </summary>
    nfloat[] PageXs { get { return ScrollView.Subviews.Select(page => page.Frame.X).ToArray(); } }

    void AddPages(int count, int width)
    {
        for (int i = 0; i < count; i++)
        {
            carousel.AddChidren(new View { Width = width, Height = 300 });
        }
    }

    [Fact]
    public void LaysPagesOutWithTheDefaultPaddings()
    {
        root.AddChidren(carousel);
        AddPages(3, 301);
        // A 37 row padding, then 301-wide pages with 14 between them, give 37, 352 and 667; the
        // content ends at 667 + 301 + 37 = 1005.
        Assert.Equal(new nfloat[] { 37, 352, 667 }, PageXs);
        Assert.Equal(1005, ScrollView.ContentSize.Width);
        Assert.Equal(3, Dots.Pages);
    }

    [Fact]
    public void SettingAPaddingLaysPagesOutAgain()
    {
        AddPages(2, 100);
        carousel.RowPadding = 10;
        carousel.PagePadding = 5;
        // 10, then 10 + 100 + 5 = 115; the content ends at 115 + 100 + 10 = 225, with no parent
        // needed for this layout.
        Assert.Equal(new nfloat[] { 10, 115 }, PageXs);
        Assert.Equal(225, ScrollView.ContentSize.Width);
    }

    [Fact]
    public void DotsRunAlongTheBottomWhetherSizedBeforeOrAfterBeingAdded()
    {
        root.AddChidren(carousel);
        // The dots take the bottom 16 points: 300 - 16 = 284.
        Assert.Equal(new CGRect(0, 284, 375, 16), Dots.Frame);

        // This carousel is sized only after being added and must still put its dots in the same
        // bottom strip.
        CoverFlowLayout later = new CoverFlowLayout();
        root.AddChidren(later);
        later.Width = 375;
        later.Height = 300;
        Assert.Equal(new CGRect(0, 284, 375, 16), later.RealView.Subviews[1].Frame);
    }

    [Fact]
    public void PageIndexScrollsToThePageAndReportsItOnce()
    {
        root.AddChidren(carousel);
        AddPages(3, 301);
        carousel.PageIndex = 2;
        carousel.PageIndex = 2;
        carousel.PageIndex = -1;
        carousel.PageIndex = 3;
        // Repeating 2 reports once, and -1 and 3 are out of range and leave 2; 630 is 2 × 315, one
        // page plus its padding per step.
        Assert.Equal(630, ScrollView.ContentOffset.X);
        Assert.Equal(2, Dots.CurrentPage);
        Assert.Equal(new[] { 2 }, changes);
        Assert.Equal(2, carousel.PageIndex);
    }

    [Fact]
    public void PageIndexIsOnlyStoredBeforeTheCarouselHasAParent()
    {
        AddPages(3, 301);
        carousel.PageIndex = 1;
        Assert.Equal(1, carousel.PageIndex);
        // Without a parent, the value is kept but nothing scrolls or reports.
        Assert.Equal(0, ScrollView.ContentOffset.X);
        Assert.Empty(changes);
    }

    [Fact]
    public void SwipeSettlesOnTheNextPageAndReportsIt()
    {
        root.AddChidren(carousel);
        AddPages(3, 301);
        // Offset 0 - (-200) = 200; 200 / 315 rounds to 1, so paging settles at 315, within the
        // 1005 - 315 = 690 maximum.
        Host.Drag(ScrollView, -200);
        Assert.Equal(315, ScrollView.ContentOffset.X);
        Assert.Equal(1, carousel.PageIndex);
        Assert.Equal(1, Dots.CurrentPage);
        Assert.Equal(new[] { 1 }, changes);
    }

    [Fact]
    public void SwipeDoesNothingWhenScrollingIsOff()
    {
        root.AddChidren(carousel);
        AddPages(3, 301);
        carousel.ScrollEnabled = false;
        // Host.Drag returns at once when the scroll view's ScrollEnabled is false, so the
        // carousel's flag must reach it.
        Host.Drag(ScrollView, -200);
        Assert.Equal(0, ScrollView.ContentOffset.X);
        Assert.Empty(changes);
    }

    [Fact]
    public void RemovingPagesLaysOutAgainAndGoesToTheLastPage()
    {
        root.AddChidren(carousel);
        AddPages(3, 301);
        carousel.RemoveAt(0);
        // The two remaining pages are laid out again from 37, and the index moves to the new last
        // page.
        Assert.Equal(new nfloat[] { 37, 352 }, PageXs);
        Assert.Equal(2, Dots.Pages);
        Assert.Equal(1, carousel.PageIndex);
        Assert.Equal(1, Dots.CurrentPage);

        carousel.RemoveAll();
        Assert.Empty(ScrollView.Subviews);
        Assert.Equal(0, carousel.ChildrenCount);
        Assert.Equal(0, Dots.Pages);
        // With no pages, the dots count 0 and the index falls back to 0.
        Assert.Equal(0, carousel.PageIndex);
    }

    [Fact]
    public void IsShowPointHidesAndShowsTheDots()
    {
        carousel.IsShowPoint = false;
        Assert.True(Dots.Hidden);
        carousel.IsShowPoint = true;
        Assert.False(Dots.Hidden);
    }

    [Fact]
    public void HandsTouchesOnTheScrollViewToTheGeneralHandler()
    {
        root.AddChidren(carousel);
        AddPages(3, 301);
        List<EventActions> actions = new List<EventActions>();
        carousel.TouchAction = (view, action, point) => actions.Add(action);
        // One point means TouchesBegan then TouchesEnded with no move; y 100 is above the dots at
        // 284, so the finger lands in the scroll view's tree.
        Host.Finger(root.RealView, new CGPoint(100, 100));
        Assert.Equal(new[] { EventActions.Down, EventActions.Up }, actions);
    }
}
