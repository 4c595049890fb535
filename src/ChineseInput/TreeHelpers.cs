using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace ChineseInput
{
    static class TreeHelpers
    {
        // Returns an iterator for all of the provided node's ancestors.
        public static IEnumerable<FrameworkElement> GetVisualAncestors(
            this FrameworkElement node)
        {
            // Starts from the parent, so the node itself is never yielded; nothing runs until
            // enumeration.
            node = node.GetVisualParent();
            while (node != null)
            {
                yield return node;
                node = node.GetVisualParent();
            }
        }

        // Gets the provided node's parent, if any.
        public static FrameworkElement GetVisualParent(this FrameworkElement node)
        {
            var parent = VisualTreeHelper.GetParent(node);
            // A parent that is not a FrameworkElement yields null, which ends the ancestor walk
            // there.
            return parent as FrameworkElement;
        }
    }
}
