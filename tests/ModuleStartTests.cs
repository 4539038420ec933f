using System;
using System.Reflection;
using System.Threading;
using Xunit;

public unsafe class ModuleStartTests
{
    [Fact]
    public void LoadRegistersTheUnloadHandlerAndSetsUpTheAtExitLists()
    {
        EventHandler exit = (EventHandler)typeof(AppDomain).GetField("ProcessExit", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(AppDomain.CurrentDomain);
        Assert.Contains(exit.GetInvocationList(), d => d.Method.Name == nameof(Module1.OnProcessExitEvent));
        Assert.Equal(1, Module1.exitRegistered);
        Assert.Equal(1, Module1.nu);
        Assert.True(Module1.oc != null && Module1.__onexitbegin_app_domain != null);
        Assert.Equal(__enative_startup_state.__initialized, Module1.__native_startup_state);
        Assert.True(Module1.nt && Module1.nr);
        Assert.True(Module1.jr >= 0xC000);
    }

    [Fact]
    public void FailedInitialisationComesBackAsModuleLoadException()
    {
        int nu = Module1.nu, depth = Module1.lockDepth;
        b.LanguageSupport first, again;
        b.LanguageSupport* ls = Module1.CreateLanguageSupportHandle(&first);
        Module1.nr = false;
        Module1.nt = false;
        Module1.__native_startup_state = __enative_startup_state.__initializing;
        try
        {
            b.ModuleLoadException e = Assert.Throws<b.ModuleLoadException>(() => Module1.InitializeNativeModule(ls));
            Assert.Equal("The C++ module failed to load while attempting to initialize the default appdomain.\n", e.Message);
            Assert.IsType<InvalidOperationException>(e.InnerException);
            Assert.Equal(nu, Module1.nu);
            Assert.True(Module1.__onexitbegin_app_domain == null);
        }
        finally
        {
            Module1.__native_startup_state = __enative_startup_state.__initialized;
            Module1.nt = true;
            Module1.nr = true;
            Module1.CreateLanguageSupportHandle(&again);
            Module1.InitializeNativeModule(&again);
            Module1.FreeLanguageSupportHandle(&again);
            Module1.FreeLanguageSupportHandle(ls);
            Module1.nu = nu;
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
            Assert.False(Module1.TryEnterOwnerLock());
            Module1.EnsureOwnerObject();
            object owner = Module1.abp();
            Module1.EnsureOwnerObject();
            Assert.Same(owner, Module1.abp());
            Assert.True(Module1.TryEnterOwnerLock());
            Assert.True(Monitor.IsEntered(owner));
            Assert.True(Module1.TryExitOwnerLock());
            Assert.False(Monitor.IsEntered(owner));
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
