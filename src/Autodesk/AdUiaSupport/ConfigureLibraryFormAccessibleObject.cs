/*
 * Supplies UI Automation data for an owner control: its Name as the automation ID and, always, the
 * window control type.
 */
using System.Windows.Forms;

namespace Autodesk.AdUiaSupport
{
    public class ConfigureLibraryFormAccessibleObject : UiaAccessibleObjectBase
    {
        public ConfigureLibraryFormAccessibleObject(Control owner)
        : base(owner)
        {
        }

        protected override string GetAutomationIdCore()
        {
            return this.Owner.Name;
        }

        protected override int GetControlTypeCore()
        {
            // Maps the fixed Window role rather than any role read from the owner.
            return AccessibleRoleControlTypeMap.GetControlType(AccessibleRole.Window);
        }
    }
}
