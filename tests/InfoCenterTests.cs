/*
 * Tests for the InfoCenter wrapper and for the static event handlers that journal what the user
 * does in InfoCenter. A wrapper is created for a fake parent window number. Starting it posts the
 * registered info-center message to that window, initializes the palette manager once and hooks
 * the manager's events, after which the handlers write journal lines through CommCtrConnector.
 * Each test uses its own window number and drains that window's messages in finally. The shared
 * palette manager is put back, or replaced by a new one when it was null.
 */
using System;
using System.Collections.Specialized;
using System.Reflection;
using System.Runtime.InteropServices;
using Autodesk.Internal.InfoCenter;
using Autodesk.Private.InfoCenter;
using Autodesk.Windows;
using Xunit;

public unsafe class InfoCenterTests
{
    [DllImport("RevitNative")]
    private static extern int PeekMessageW(int* msg4, IntPtr hwnd, uint min, uint max, uint remove);

    /// <summary>
    /// Removes every pending message for the window (the last argument 1 removes each one it
    /// reads), checks that each is the registered info-center message, and returns how many there
    /// were.
    /// </summary>
    private static int Messages(int hwnd)
    {
        int* msg = stackalloc int[4];
        int count = 0;
        for (; PeekMessageW(msg, (IntPtr)hwnd, 0, 0, 1) != 0; count++)
        {
            Assert.Equal((int)Module1.infoCenterInitializedMessage, msg[1]);
        }
        return count;
    }

    private static InfoCenterWrapper* Wrapper(int hwnd)
    {
        // Each wrapper gets a fresh access object and the window number cast to a window handle.
        return (InfoCenterWrapper*)Module1.CreateInfoCenterWrapper(Revit.New<DLLAccess_UIFrameworkInteropImpl>(4), (HWND__*)hwnd);
    }

    /// <summary>
    /// Runs the action and returns its output with carriage returns and the journal prefix removed,
    /// leaving only the journaled text.
    /// </summary>
    private static string Journal(Action action)
    {
        return Revit.Output(action).Replace("\r", "").Replace("CommCtrConnector journal: ", "");
    }

    [Fact]
    public void StartPostsToParentStartsPalettesOnceAndCreatesJournalHost()
    {
        PaletteMgr saved = ComponentManager.InfoCenterPaletteManager;
        InfoCenterWrapper* wrapper = Wrapper(4201);
        try
        {
            // Before the start, the int at byte 8 of the wrapper is zero.
            Assert.Equal(0, *(int*)((byte*)wrapper + 8));
            char* name = Module1.GetStringBuffer(Revit.Text("name")), value = Module1.GetStringBuffer(Revit.Text("value"));
            // Setting a property before the start writes nothing.
            Assert.Equal("", Revit.Output(() => Module1.SetInfoCenterProperty(wrapper, name, value)));
            ComponentManager.InfoCenterPaletteManager = new PaletteMgr();
            // The first start initializes the palette manager, journals one setting and adds the
            // downloads URL, in this order.
            Assert.Equal("InfoCenter palette manager initialized\nInfoCenter: IsEnabledDidYouKnowBalloons=False\nCommCtrConnector: product downloads URL added\n",
                Journal(() => Assert.True(Module1.InitializeInfoCenter(wrapper))));
            Assert.Contains("InfoCenter property name=value", Revit.Output(() => Module1.SetInfoCenterProperty(wrapper, name, value)));
            // Exactly one message has been posted to the parent by this point.
            Assert.Equal(1, Messages(4201));
            Revit.Output(ComponentManager.InfoCenterPaletteManager.Initialize);
            // A manager that is already initialized is not initialized again.
            Assert.DoesNotContain("palette manager initialized", Revit.Output(() => Module1.InitializeInfoCenter(wrapper)));
            ComponentManager.InfoCenterPaletteManager = null;
            // With no palette manager, the start fails and writes nothing.
            Assert.Equal("", Revit.Output(() => Assert.False(Module1.InitializeInfoCenter(wrapper))));
        }
        finally
        {
            ComponentManager.InfoCenterPaletteManager = saved ?? new PaletteMgr();
            Messages(4201);
        }
    }

    [Fact]
    public void PaletteEventsAreJournaledAfterTheStart()
    {
        PaletteMgr saved = ComponentManager.InfoCenterPaletteManager;
        PaletteMgr manager = ComponentManager.InfoCenterPaletteManager = new PaletteMgr();
        InfoCenterWrapper* wrapper = Wrapper(4202);
        try
        {
            Revit.Output(() => Module1.InitializeInfoCenter(wrapper));
            BindingFlags field = BindingFlags.Instance | BindingFlags.NonPublic;
            foreach (EventInfo palette in typeof(PaletteMgr).GetEvents())
            {
                // After the start, every public event of the manager has a non-null backing field,
                // so each event has at least one handler attached.
                Assert.NotNull(typeof(PaletteMgr).GetField(palette.Name, field).GetValue(manager));
            }
            // The backing delegate is invoked directly to raise HelpClicked as the palette would.
            Delegate help = (Delegate)typeof(PaletteMgr).GetField("HelpClicked", field).GetValue(manager);
            // A help click on a CHM file writes the connector's own line first and then the
            // journal line with the file name and topic.
            Assert.Equal("CommCtrConnector: help Revit.chm topic walls\nInfoCenter Help Button Clicked | [CHM File Name]:Revit.chm [Topic]:walls\n",
                Journal(() => help.DynamicInvoke(null, new HelpEventArgs { IsChmFile = true, ChmFilename = "Revit.chm", Topic = "walls" })));
        }
        finally
        {
            ComponentManager.InfoCenterPaletteManager = saved ?? new PaletteMgr();
            Messages(4202);
        }
    }

    [Fact]
    public void HandlerJournalsWhatTheUserDidAndNothingForNull()
    {
        string output = Revit.Output(() => Module1.OnInfoToolbarItemClicked(null, new InfoToolbarItemClickedEventArgs { PaletteIndex = 0, QueryText = "walls" }));
        Assert.Contains("CommCtrConnector journal: Search Button Clicked | [Query String]:walls", output);
        // Null arguments, or EventArgs.Empty where a handler takes it, make every handler write
        // nothing.
        Assert.Equal("", Revit.Output(() =>
        {
            Module1.OnInfoToolbarItemClicked(null, null);
            Module1.OnInfoCenterItemLaunched(null, null);
            Module1.OnSettingsDialogLaunched(null, EventArgs.Empty);
            Module1.OnHelpClicked(null, null);
            Module1.OnPaletteClosed(null, EventArgs.Empty);
            Module1.OnPalettePinStateToggled(null, EventArgs.Empty);
            Module1.OnRssCollectionChanged(null, null);
            Module1.OnSearchLocationCollectionChanged(null, null);
            Module1.OnSearchDropDownClicked(null, null);
        }));
    }

    // Unknown ones hit Debug.Assert(false): under Mono it goes on silently.
    [Fact]
    public void EachKindOfActionIsJournaledButUnknownOnes()
    {
        Assert.Equal("InfoCenter Help Button Clicked | [URL]:https://help.example/\n",
            Journal(() => Module1.OnHelpClicked(null, new HelpEventArgs { Uri = new Uri("https://help.example/") })));
        // Four palette indexes produce only three lines, so one of the indexes is not journaled.
        Assert.Equal("Subscription Center Button Clicked\nCommunication Center Button Clicked\nFavorites Button Clicked\n", Journal(() =>
        {
            for (int index = 1; index <= 4; index++)
            {
                Module1.OnInfoToolbarItemClicked(null, new InfoToolbarItemClickedEventArgs { PaletteIndex = index });
            }
        }));
        Assert.Equal("Search drop-down menu\nCommunication Center\nFavorites Palette\nSubscription Palette\n", Journal(() =>
        {
            // Of the five senders, the last one is a plain object of no known kind and adds no
            // line. The two palettes are reported by their names.
            foreach (object sender in new object[] { new SearchOptions(), new CommunicationCenter(), new InfoPalette { PaletteName = "Favorites" }, new SubscriptionInfoPalette { PaletteName = "Subscription" }, new object() })
            {
                Module1.OnSettingsDialogLaunched(sender, EventArgs.Empty);
            }
        }).Replace("Settings Dialog Launched from ", ""));
        // SearchAll is reported on its own even when a group is set. Otherwise the group is given,
        // followed by the category when there is one.
        Assert.Equal("Search All\n[Search Group]:Web\n[Search Group]:Web [Search Category]:Blogs\n", Journal(() =>
        {
            Module1.OnSearchDropDownClicked(null, new SearchLocationClickedEventArgs { SearchAll = true, SearchGroup = "Web" });
            Module1.OnSearchDropDownClicked(null, new SearchLocationClickedEventArgs { SearchGroup = "Web" });
            Module1.OnSearchDropDownClicked(null, new SearchLocationClickedEventArgs { SearchGroup = "Web", SearchCategory = "Blogs" });
        }).Replace("Search drop-down menu's Item Clicked | ", ""));
    }

    [Fact]
    public void CollectionChangesJournalEachUnitButNull()
    {
        // The null unit checks that null entries in the changed items are skipped.
        ConfigurationUnit[] units = { new ConfigurationUnit { Name = "Blog", Group = "Web" }, null };
        string output = Journal(() =>
        {
            foreach (NotifyCollectionChangedAction action in new[] { NotifyCollectionChangedAction.Add, NotifyCollectionChangedAction.Remove })
            {
                Module1.OnRssCollectionChanged(null, new NotifyCollectionChangedEventArgs(action, units));
                Module1.OnSearchLocationCollectionChanged(null, new NotifyCollectionChangedEventArgs(action, units));
            }
        });
        // Units with nothing else set print "No", zero items to display, and an empty source and
        // description.
        string rss = " | [Checked]: No [Subscription name]: Blog [Items to Display]: 0 [Source]:  [Description]: \n";
        string search = " | [Checked]: No [Search Location]: Blog [Group]: Web [Items to Display]: 0 [Source]:  [Description]: \n";
        // Each action gives one line per handler in call order, and the null unit adds none.
        Assert.Equal("RSS Feed Added" + rss + "Search Location Added" + search + "RSS Feed Removed" + rss + "Search Location Removed" + search, output);
    }
}
