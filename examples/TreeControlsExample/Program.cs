/*
 * Builds a form in code around the tree controls. The list offers every EVT_TREE_TYPES value, and
 * the event tree is built with the chosen type on Load and rebuilt whenever the selection changes.
 * Transfer copies the event tree's selection into the plain tree.
 */
using System;
using System.Windows.Forms;
using PrismControls;

namespace TreeControlsExample
{
    /// <summary>
    /// A host form for the tree controls: an EvtTreeView whose tree type is picked from a list,
    /// a PmsSitesTree, and a plain TreeView that TransferSelected fills.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// WinForms needs a single-threaded apartment on its UI thread.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            EvtTreeView evtTree = new EvtTreeView { CheckBoxes = true, _RootName = "All", Dock = DockStyle.Left, Width = 260 };
            PmsSitesTree sitesTree = new PmsSitesTree { CheckBoxes = true, Dock = DockStyle.Left, Width = 220 };
            TreeView selected = new TreeView { Dock = DockStyle.Fill };
            ComboBox treeType = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, DataSource = Enum.GetValues(typeof(EVT_TREE_TYPES)) };
            Button transfer = new Button { Text = "Transfer" };
            treeType.SelectedIndexChanged += (s, e) => evtTree.CreateTree((EVT_TREE_TYPES)treeType.SelectedItem, 0);
            transfer.Click += (s, e) => evtTree.TransferSelected(selected);

            FlowLayoutPanel bar = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 32 };
            bar.Controls.AddRange(new Control[] { treeType, transfer });
            Form form = new Form { Text = "Prism tree controls", Width = 760, Height = 480 };
            // Docking runs from the last control to the first. The bar takes the top, the event
            // tree and then the sites tree take the left, and the Fill view, added first, gets
            // what remains.
            form.Controls.AddRange(new Control[] { selected, sitesTree, evtTree, bar });
            form.Load += (s, e) => { evtTree.CreateTree((EVT_TREE_TYPES)treeType.SelectedItem, 0); sitesTree.CreateTree(); };
            Application.Run(form);
        }
    }
}
