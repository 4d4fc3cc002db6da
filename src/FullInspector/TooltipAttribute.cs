using System;

// Move the mouse over the variable to show the tooltip.
namespace FullInspector {
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class TooltipAttribute : Attribute {
        public string Tooltip;
        public TooltipAttribute(string tooltip) {
            Tooltip = tooltip;
        }
    }
}
