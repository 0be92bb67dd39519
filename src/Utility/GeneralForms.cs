/*
 * Keeps a WinForms ListBox's selection on a valid item after removing an item or reloading its
 * contents.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace BelriMex.Utility
{
    public static class GeneralForms
    {
        public static void DeleteItemFromListbox(ListBox lb)
        {
            if (lb.Items.Count > 0)
            {
                //Back and forth to force UI update on 64 Bit
                int iIndex = lb.SelectedIndex;
                lb.Items.Remove(lb.SelectedItem);
                if (lb.Items.Count > 0)
                {
                    // Selects the item before the removed one, or the new first item: removing
                    // index 3 selects 2, and removing index 0 selects 0.
                    if (iIndex - 1 >= 0)
                    {
                        lb.SelectedIndex = iIndex - 1;
                    }
                    else
                    {
                        lb.SelectedIndex = 0;
                    }
                }
            }
        }

        public static void LoadList<T>(ListBox lb, List<T> aList)
        {
            lb.Items.Clear();
            foreach (T item in aList)
            {
                lb.Items.Add(item);
            }

            // An empty list leaves nothing selected.
            if (lb.Items.Count > 0)
            {
                lb.SelectedIndex = 0;
            }
        }
    }
}
