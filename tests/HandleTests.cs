/*
 * Tests for the handle carriers that let native structures hold managed objects: a task dialog
 * handle, ribbon item and string handles, AString copies, and the helper that raises an access
 * violation. A carrier's first int holds its handle value and reads as zero once the carrier is
 * freed.
 */
using System;
using Autodesk.Windows;
using Xunit;

public unsafe class HandleTests
{
    [Fact]
    public void AutoResolveTaskDialogShowsTheDialogItsHandleHolds()
    {
        AdWindowsTaskDialogAutoResolve* dialog = Revit.New<AdWindowsTaskDialogAutoResolve>(4);
        // The handle must be allocated before SetTaskDialogTarget can store the dialog in it.
        Module1.AllocateEmptyHandle((GcHandleBox*)dialog);
        Module1.SetTaskDialogTarget((TaskDialogHandle*)dialog, new TaskDialog { WindowTitle = "Unresolved references" });
        Assert.Contains("TaskDialog shown: Unresolved references", Revit.Output(() => Module1.ShowAutoResolveTaskDialog(dialog)));
        Module1.FreeTaskDialogHandle((TaskDialogHandle*)dialog);
    }

    [Fact]
    public void CarrierCopyHoldsItsOwnHandleAndAFreedCarrierReadsAsZero()
    {
        RibbonItem item = new RibbonItem { Id = "Wall" };
        GcHandleHolder* holder = Module1.CreateRibbonItemHandle(Revit.New<GcHandleHolder>(4), item);
        GcHandleHolder* copy = Revit.New<GcHandleHolder>(4);
        GcHandleHolder.CopyFrom(copy, holder);
        // A copy gets a handle of its own, so freeing the original leaves the copy still resolving
        // to the same item.
        Assert.NotEqual(*(int*)holder, *(int*)copy);
        Module1.FreeRibbonItemHandle(holder);
        Assert.Equal(0, *(int*)holder);
        Assert.Same(item, Module1.GetRibbonItemTarget(copy));
        GcHandleHolder.Free(copy);
        Assert.Equal(0, *(int*)copy);
        GcHandleBox* text = Module1.CreateStringHandle(Revit.New<GcHandleBox>(4), "Level 1");
        Assert.Equal("Level 1", Module1.GetStringHandleValue(text));
        Module1.FreeStringHandleEntry(text);
        Assert.Equal(0, *(int*)text);
    }

    [Fact]
    public void AStringCopyIsIndependentAndDestroyEmptiesIt()
    {
        AString* source = Revit.Text("Wall");
        AString* copy = Revit.New<AString>(4);
        AString.CopyFrom(copy, source);
        // Destroying the source must not touch the copy, which still yields its characters
        // afterwards.
        AString.Destroy(source);
        Assert.True(Module1.IsStringEmpty(source));
        Assert.Equal("Wall", new string(Module1.GetStringChars(copy)));
        AString.Destroy(copy);
        Assert.True(Module1.IsStringEmpty(copy));
    }

    [Fact]
    public void ThrowAccessViolationThrows()
    {
        Assert.Throws<AccessViolationException>(() => Module1.ThrowAccessViolation(null));
    }
}
