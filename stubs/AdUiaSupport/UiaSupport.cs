// Stand-in for the OS accessibility (UI Automation) core, which is not on this machine. A client
// counts as listening once a provider has been handed out for WM_GETOBJECT; raised events are
// written to standard output.
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Autodesk.AdUiaSupport
{
    public abstract class UiaAccessibleObjectBase
    {
        protected UiaAccessibleObjectBase(Control owner)
        {
            Owner = owner;
        }

        public Control Owner { get; private set; }

        protected abstract string GetAutomationIdCore();

        protected abstract int GetControlTypeCore();
    }

    public static class AccessibleRoleControlTypeMap
    {
        /// <summary>The UI Automation control type id of a role; Custom for the roles not mapped.</summary>
        public static int GetControlType(AccessibleRole role)
        {
            switch (role)
            {
                case AccessibleRole.PushButton: return 50000;
                case AccessibleRole.CheckButton: return 50002;
                case AccessibleRole.ListItem: return 50007;
                case AccessibleRole.List: return 50008;
                case AccessibleRole.MenuItem: return 50011;
                case AccessibleRole.StaticText: return 50020;
                case AccessibleRole.ToolBar: return 50021;
                case AccessibleRole.Window: return 50032;
                default: return 50025;
            }
        }
    }

    public static class UiaCoreProviderApi
    {
        public const int WmGetObject = 0x003D;
        public const int UiaRootObjectId = -25;
        public const int UIA_Invoke_InvokedEventId = 20009;
        /// <summary>The id of the dialog's own mouse-click event.</summary>
        public const int UIA_ContentCenter_ConfigLib_MouseClick = 0x7C01;

        private static bool s_clientsListening;

        /// <summary>Hands the provider out: the result is a handle to it.</summary>
        public static IntPtr UiaReturnRawElementProvider(IntPtr hwnd, IntPtr wParam, IntPtr lParam, object provider)
        {
            s_clientsListening = true;
            return GCHandle.ToIntPtr(GCHandle.Alloc(provider));
        }

        public static bool UiaClientsAreListening()
        {
            return s_clientsListening;
        }
    }

    public static class ElementProxy
    {
        /// <summary>There is no COM here: the provider is handed out as it is.</summary>
        public static object StaticWrap(UiaAccessibleObjectBase provider)
        {
            return provider;
        }
    }

    public class AutomationElementInfo
    {
        public string Name { get; set; }

        public string AutomationId { get; set; }
    }

    public static class ElementInfoHelper
    {
        public static AutomationElementInfo GetAutomationElementInfoFromHandle(IntPtr hwnd, IntPtr rootHwnd)
        {
            Control control = Control.FromHandle(hwnd);
            AutomationElementInfo info = new AutomationElementInfo();
            info.Name = control.AccessibleName ?? control.Text;
            info.AutomationId = control.Name;
            return info;
        }

        public static void RaiseCustomAutomationEvent(UiaAccessibleObjectBase provider, int eventId, string eventData, AutomationElementInfo info)
        {
            Console.WriteLine("UIA event {0} on {1}: data={2} name={3} automationId={4}",
                eventId, provider.Owner.Name, eventData, info.Name, info.AutomationId);
        }
    }
}
