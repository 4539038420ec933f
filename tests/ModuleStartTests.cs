/*
 * Tests for module startup: the process-exit handler, the at-exit lists and native startup state,
 * recovery after a failed initialization, and the owner lock. Two of the tests overwrite Module1
 * statics and put them back in finally so that the loaded module stays initialized for the other
 * tests.
 */
using System;
using System.Reflection;
using System.Threading;
using Xunit;

public unsafe class ModuleStartTests
{
    [Fact]
    public void LoadRegistersTheUnloadHandlerAndSetsUpTheAtExitLists()
    {
        // ProcessExit is read through its private backing field to see which handlers the domain
        // holds.
        EventHandler exit = (EventHandler)typeof(AppDomain).GetField("ProcessExit", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(AppDomain.CurrentDomain);
        Assert.Contains(exit.GetInvocationList(), d => d.Method.Name == nameof(Module1.OnProcessExitEvent));
        Assert.Equal(1, Module1.exitRegistered);
        Assert.Equal(1, Module1.domainCount);
        Assert.True(Module1.__onexitbegin_m != null && Module1.__onexitbegin_app_domain != null);
        Assert.Equal(__enative_startup_state.__initialized, Module1.__native_startup_state);
        Assert.True(Module1.nativeInitialized && Module1.perProcessInitialized);
        // Registered window message ids start at 0xC000, so a smaller value would mean the
        // registration did not happen.
        Assert.True(Module1.infoCenterInitializedMessage >= 0xC000);
    }

    [Fact]
    public void FailedInitialisationComesBackAsModuleLoadException()
    {
        int domainCount = Module1.domainCount, depth = Module1.lockDepth;
        CrtImplementationDetails.LanguageSupport first, again;
        CrtImplementationDetails.LanguageSupport* ls = Module1.CreateLanguageSupportHandle(&first);
        Module1.perProcessInitialized = false;
        Module1.nativeInitialized = false;
        // Clearing the startup flags while the state is left at initializing makes
        // InitializeNativeModule fail.
        Module1.__native_startup_state = __enative_startup_state.__initializing;
        try
        {
            CrtImplementationDetails.ModuleLoadException e = Assert.Throws<CrtImplementationDetails.ModuleLoadException>(() => Module1.InitializeNativeModule(ls));
            Assert.Equal("The C++ module failed to load while attempting to initialize the default appdomain.\n", e.Message);
            Assert.IsType<InvalidOperationException>(e.InnerException);
            // The failure leaves the domain count unchanged and leaves no app-domain exit list.
            Assert.Equal(domainCount, Module1.domainCount);
            Assert.True(Module1.__onexitbegin_app_domain == null);
        }
        finally
        {
            Module1.__native_startup_state = __enative_startup_state.__initialized;
            Module1.nativeInitialized = true;
            Module1.perProcessInitialized = true;
            Module1.CreateLanguageSupportHandle(&again);
            // Running the initialization again with a fresh handle brings the app-domain exit list
            // back, which the last assertion checks after cleanup.
            Module1.InitializeNativeModule(&again);
            Module1.FreeLanguageSupportHandle(&again);
            Module1.FreeLanguageSupportHandle(ls);
            Module1.domainCount = domainCount;
            Module1.lockDepth = depth;
        }
        Assert.True(Module1.__onexitbegin_app_domain != null);
    }

    [Fact]
    public void OwnerLockIsKeptUntilItsDepthFallsToZero()
    {
        void* handle = Module1.lockHandle;
        int depth = Module1.lockDepth;
        Module1.lockHandle = null;
        try
        {
            // With no lock handle, there is no owner to lock.
            Assert.False(Module1.TryEnterOwnerLock());
            Module1.EnsureOwnerObject();
            object owner = Module1.GetOwnerObject();
            // A second EnsureOwnerObject call keeps the same owner.
            Module1.EnsureOwnerObject();
            Assert.Same(owner, Module1.GetOwnerObject());
            Assert.True(Module1.TryEnterOwnerLock());
            Assert.True(Monitor.IsEntered(owner));
            Assert.True(Module1.TryExitOwnerLock());
            Assert.False(Monitor.IsEntered(owner));
            // The owner survives the first decrement and is gone after the second, after which
            // exiting the lock fails.
            Module1.DecrementLockDepth();
            Assert.True(Module1.HasOwnerObject());
            Module1.DecrementLockDepth();
            Assert.False(Module1.HasOwnerObject());
            Assert.False(Module1.TryExitOwnerLock());
        }
        finally
        {
            Module1.lockHandle = handle;
            Module1.lockDepth = depth;
        }
    }
}
