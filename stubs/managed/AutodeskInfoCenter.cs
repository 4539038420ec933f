// Stand-in for Autodesk's InfoCenter library (Autodesk.Internal.InfoCenter, Autodesk.Private.InfoCenter):
// the palette manager with its events and the event arguments that UIFrameworkInterop reads.
using System;
using System.Collections.Specialized;

namespace Autodesk.Internal.InfoCenter
{
    public class Configuration
    {
        private bool isEnabledDidYouKnowBalloons = true;

        public bool IsEnabledDidYouKnowBalloons
        {
            get { return isEnabledDidYouKnowBalloons; }
            set { isEnabledDidYouKnowBalloons = value; Console.WriteLine("InfoCenter: IsEnabledDidYouKnowBalloons=" + value); }
        }
    }

    public class PaletteMgr
    {
        public event EventHandler<InfoToolbarItemClickedEventArgs> ToolbarItemClicked;
        public event EventHandler<IcLaunchEventArgs> ItemLaunched;
        public event EventHandler SettingsDialogLaunched;
        public event EventHandler<HelpEventArgs> HelpClicked;
        public event EventHandler PaletteClosed;
        public event EventHandler PalettePinStateToggled;
        public event NotifyCollectionChangedEventHandler RssCollectionChanged;
        public event NotifyCollectionChangedEventHandler SearchLocationCollectionChanged;
        public event EventHandler<SearchLocationClickedEventArgs> SearchLocationClicked;

        public bool Initialized { get; private set; }

        public Configuration Configuration { get; } = new Configuration();

        public void Initialize()
        {
            Initialized = true;
            Console.WriteLine("InfoCenter palette manager initialized");
        }
    }

    public class InfoToolbarItemClickedEventArgs : EventArgs
    {
        public int PaletteIndex { get; set; }

        public string QueryText { get; set; }
    }

    public class IcLaunchEventArgs : EventArgs
    {
        public string mGroup;
        public string mCategory;
        public string mTitle;
        public string mUrl;
    }

    public class HelpEventArgs : EventArgs
    {
        public bool IsChmFile { get; set; }

        public string ChmFilename { get; set; }

        public string Topic { get; set; }

        public Uri Uri { get; set; }
    }

    public class SearchLocationClickedEventArgs : EventArgs
    {
        public bool SearchAll { get; set; }

        public string SearchGroup { get; set; }

        public string SearchCategory { get; set; }
    }

    public class ConfigurationUnit
    {
        public bool Checked { get; set; }

        public string Name { get; set; }

        public string Group { get; set; }

        public int DisplayNum { get; set; }

        public string Url { get; set; }

        public string Description { get; set; }
    }
}

namespace Autodesk.Private.InfoCenter
{
    public class InfoPalette
    {
        public string PaletteName { get; set; }
    }

    public class SubscriptionInfoPalette : InfoPalette
    {
    }

    public class SearchOptions
    {
    }

    public class CommunicationCenter
    {
    }
}
