/*
 * Holds one RevitRibbonControl reference in a public static field shared by all callers.
 */
namespace UIFrameworkInterop
{
    internal class RibbonHolder
    {
        public static UIFramework.RevitRibbonControl m_ribbon;
    }
}
