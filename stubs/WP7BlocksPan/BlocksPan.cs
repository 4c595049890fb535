// Stand-in for the WP7BlocksPan library, which stops a pivot from panning while a control on it is
// dragged. Nothing pans here, so it only keeps what it is told.
using System.Collections.Generic;
using System.Windows;

namespace WP7BlocksPan
{
    public static class BlocksPan
    {
        static readonly Dictionary<DependencyObject, bool> Enabled = new Dictionary<DependencyObject, bool>();

        public static object InternalPanningControl { get; set; }

        public static void SetIsEnabled(DependencyObject element, bool value) { Enabled[element] = value; }
    }
}
