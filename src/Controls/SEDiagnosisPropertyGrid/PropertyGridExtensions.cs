/*
 * Flattens a WinForms PropertyGrid's item tree into a lazy depth-first sequence. The grid overload
 * climbs from the selected item up to the root, then hands off to the item overload. That overload
 * yields each node, then recurses into its children.
 */
using System.Collections.Generic;
namespace CydaVel.Controls.SEDiagnosisPropertyGrid
{
    public static class PropertyGridExtensions
    {
        public static IEnumerable<System.Windows.Forms.GridItem> EnumerateAllItems(this System.Windows.Forms.PropertyGrid grid)
        {
            if (grid != null)
            {
                System.Windows.Forms.GridItem root = grid.SelectedGridItem;

                while (root != null && root.Parent != null)
                {
                    root = root.Parent;
                }

                // With nothing selected, root stays null, and this call on null yields nothing, so
                // the sequence is empty.
                foreach (var item in root.EnumerateAllItems())
                {
                    yield return item;
                }
            }
        }

        public static IEnumerable<System.Windows.Forms.GridItem> EnumerateAllItems(this System.Windows.Forms.GridItem item)
        {
            if (item != null)
            {
                // Pre-order: a parent is yielded before any of its descendants, for example root,
                // category A, A's properties, then category B.
                yield return item;

                foreach (System.Windows.Forms.GridItem child in item.GridItems)
                {
                    foreach (System.Windows.Forms.GridItem descendant in child.EnumerateAllItems())
                    {
                        yield return descendant;
                    }
                }
            }
        }
    }
}
