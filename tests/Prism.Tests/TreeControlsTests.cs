/*
 * Builds EvtTreeView and PmsSitesTree controls over group, category, system, report and site
 * tables seeded by the constructor, and checks the nodes they show, loading on first expand,
 * checkbox cascading and the selections they return. Tree creates the control's handle, applies a
 * preset selection string and builds a tree of the given type. MouseCheck imitates a user click by
 * calling the control's private check handlers, and Node looks up one child by its text.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PrismControls;
using Xunit;

namespace Prism.Tests
{
    public class TreeControlsTests
    {
        public TreeControlsTests()
        {
            TestDb.Reset();
            // Group_Master rows give id, name and parent id: All is the root, with Security and
            // Empty Group under it. Module_Table lists WEB1, DB1 and LAPTOP9 but not PC7, and
            // LAPTOP9 belongs to no System_Group. Report groups also hold report 0, and the site
            // paths do not exist.
            TestDb.Exec(TestDb.Issdb,
                "INSERT INTO Group_Master VALUES (1,'All',0),(2,'Security',1),(3,'Empty Group',1)",
                "INSERT INTO Category_Group VALUES (10,'Logon Failures'),(11,'Account Lockout'),(12,'Disk Space')",
                "INSERT INTO Category_Group_Relation VALUES (10,2),(11,2),(12,1)",
                "INSERT INTO System_Group VALUES ('Servers','WEB1'),('Servers','DB1'),('Desktops','PC7')",
                "INSERT INTO Module_Table VALUES ('WEB1',1),('DB1',1),('LAPTOP9',1)",
                "INSERT INTO Cnfg_Reports_Group_Mast VALUES (1,'Operations',0),(2,'Compliance',0)",
                "INSERT INTO Cnfg_Reports_Group_Rel VALUES (100,1),(101,1),(200,2),(0,1),(0,2)",
                "INSERT INTO Cnfg_Reports_Mast VALUES (100,'Logs',1),(101,'Alerts',1),(200,'PCI-DSS',1)",
                "INSERT INTO MP_Client_Detail VALUES (1,'Branch A','/nonexistent/a'),(2,'Branch B','/nonexistent/b')");
        }

        private static EvtTreeView Tree(EVT_TREE_TYPES type, string selected)
        {
            EvtTreeView tree = new EvtTreeView { CheckBoxes = true };
            tree.CreateControl();
            tree._SelectedItems = selected;
            tree.CreateTree(type, 0);
            return tree;
        }

        private static TreeNode Node(TreeNodeCollection nodes, string text)
        {
            // Single fails the test when no node, or more than one, has the text.
            return nodes.Cast<TreeNode>().Single(n => n.Text == text);
        }

        private static void MouseCheck(TreeView tree, TreeNode node)
        {
            // The before- and after-check handlers get ByMouse event args around the toggle; a
            // Cancel set by the before handler is not looked at, so the toggle always happens.
            BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Instance;
            tree.GetType().GetMethod("EvtTreeView_BeforeCheck", flags).Invoke(tree, new object[] { tree, new TreeViewCancelEventArgs(node, false, TreeViewAction.ByMouse) });
            node.Checked = !node.Checked;
            tree.GetType().GetMethod("EvtTreeView_AfterCheck", flags).Invoke(tree, new object[] { tree, new TreeViewEventArgs(node, TreeViewAction.ByMouse) });
        }

        [Fact]
        public void CategoryTreeLoadsFoldersOnFirstExpandAndMarksEmptyGroups()
        {
            EvtTreeView tree = Tree(EVT_TREE_TYPES.CATAGORY_TREE, "");
            // The root group itself is not shown: its child groups and its own category, Disk
            // Space, form the top level.
            Assert.Equal(new[] { "Security", "Empty Group", "Disk Space" }, tree.Nodes.Cast<TreeNode>().Select(n => n.Text));
            TreeNode security = tree.Nodes[0];
            // An unexpanded group holds one placeholder child tagged -1 in place of its
            // categories.
            Assert.Equal("-1", security.Nodes.Cast<TreeNode>().Single().Tag.ToString());

            security.Expand();
            Assert.Equal(new[] { "Logon Failures", "Account Lockout" }, security.Nodes.Cast<TreeNode>().Select(n => n.Text));

            TreeNode empty = tree.Nodes[1];
            empty.Expand();
            // Expanding a group with no categories appends (Not Installed) to its text, and a
            // mouse check on it does not stick.
            Assert.Equal("Empty Group (Not Installed)", empty.Text);
            MouseCheck(tree, empty);
            Assert.False(empty.Checked);

            // The tree is rebuilt to pick up a new group holding one category.
            TestDb.Exec(TestDb.Issdb, "INSERT INTO Group_Master VALUES (4,'Storage',1)", "INSERT INTO Category_Group VALUES (13,'Quota')", "INSERT INTO Category_Group_Relation VALUES (13,4)");
            tree = Tree(EVT_TREE_TYPES.CATAGORY_TREE, "");
            TreeNode storage = Node(tree.Nodes, "Storage");
            storage.Expand();
            MouseCheck(tree, storage.Nodes[0]);
            storage.Collapse();
            storage.Expand();
            // The check on Quota survives collapsing and re-expanding its group.
            Assert.True(Node(storage.Nodes, "Quota").Checked);

            TestDb.Exec(TestDb.Issdb, "DELETE FROM Group_Master");
            // Without groups the tree is empty, though Disk Space is still related to group 1.
            Assert.Empty(Tree(EVT_TREE_TYPES.CATAGORY_TREE, "").Nodes);
        }

        [Fact]
        public void MouseCheckCascadesToLeavesAndTransferCopiesThem()
        {
            EvtTreeView tree = Tree(EVT_TREE_TYPES.CATAGORY_TREE, "");
            // Checking an unexpanded group loads its categories and checks every one.
            MouseCheck(tree, tree.Nodes[0]);
            Assert.All(tree.Nodes[0].Nodes.Cast<TreeNode>(), n => Assert.True(n.Checked));

            TreeView destination = new TreeView();
            // Copies the checked group with its checked leaves to the other tree and stores the
            // leaf names, comma-joined, in _SelectedItems.
            Assert.True(tree.TransferSelected(destination));
            TreeNode copied = destination.Nodes.Cast<TreeNode>().Single();
            Assert.Equal("Security", copied.Text);
            Assert.Equal(new[] { "Logon Failures", "Account Lockout" }, copied.Nodes.Cast<TreeNode>().Select(n => n.Text));
            Assert.Equal("Logon Failures,Account Lockout", tree._SelectedItems);
        }

        [Fact]
        public void DomainTreeAddsDefaultGroupColoursManagedAndDropsUnmanaged()
        {
            EvtTreeView tree = Tree(EVT_TREE_TYPES.DOMAIN_TREE, "");
            // By default Desktops, whose only system PC7 is missing from Module_Table, is left
            // out, and Default Group is added for LAPTOP9, which is in Module_Table but in no
            // group.
            Assert.Equal(new[] { "Servers", "Default Group" }, tree.Nodes.Cast<TreeNode>().Select(n => n.Text));
            TreeNode servers = Node(tree.Nodes, "Servers");
            servers.Expand();
            Assert.Equal(new[] { "WEB1", "DB1" }, servers.Nodes.Cast<TreeNode>().Select(n => n.Text));
            // Systems listed in Module_Table are drawn in blue.
            Assert.All(servers.Nodes.Cast<TreeNode>(), n => Assert.Equal(Color.Blue, n.ForeColor));
            TreeNode defaultGroup = Node(tree.Nodes, "Default Group");
            defaultGroup.Expand();
            Assert.Equal("LAPTOP9", defaultGroup.Nodes.Cast<TreeNode>().Single().Text);

            // Rebuilding with _ManagedOnly off brings Desktops back, and PC7 is not blue.
            tree._ManagedOnly = false;
            tree.CreateTree(EVT_TREE_TYPES.DOMAIN_TREE, 0);
            TreeNode desktops = Node(tree.Nodes, "Desktops");
            desktops.Expand();
            Assert.NotEqual(Color.Blue, Node(desktops.Nodes, "PC7").ForeColor);

            // Setting _TreeType and calling CreateTree without arguments gives the same Servers
            // group as the explicit call.
            tree = new EvtTreeView { _TreeType = EVT_TREE_TYPES.DOMAIN_TREE };
            tree.CreateControl();
            tree.CreateTree();
            servers = Node(tree.Nodes, "Servers");
            servers.Expand();
            Assert.Equal(new[] { "WEB1", "DB1" }, servers.Nodes.Cast<TreeNode>().Select(n => n.Text));
            Assert.All(servers.Nodes.Cast<TreeNode>(), n => Assert.Equal(Color.Blue, n.ForeColor));
        }

        [Fact]
        public void PresetSelectionChecksLeavesAndOpensTheirPath()
        {
            // A preset of DB1 checks only that leaf and expands the group holding it.
            EvtTreeView tree = Tree(EVT_TREE_TYPES.DOMAIN_TREE, "DB1");
            TreeNode servers = Node(tree.Nodes, "Servers");
            Assert.True(servers.IsExpanded);
            Assert.True(Node(servers.Nodes, "DB1").Checked);
            Assert.False(Node(servers.Nodes, "WEB1").Checked);
        }

        [Fact]
        public void ReportTreeOpensGroupsUnderTheRoot()
        {
            // _RootName adds one root node with the report groups and their reports under it; the
            // relation rows for report 0 add no nodes.
            EvtTreeView tree = new EvtTreeView { _RootName = "Reports" };
            tree.CreateControl();
            tree.CreateTree(EVT_TREE_TYPES.REPORTS_TREE, 0);
            TreeNode root = tree.Nodes.Cast<TreeNode>().Single();
            Assert.Equal(new[] { "Operations", "Compliance" }, root.Nodes.Cast<TreeNode>().Select(n => n.Text));
            Assert.Equal(new[] { "Logs", "Alerts" }, root.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));
        }

        [Fact]
        public void UnregisteredDsnIsRefused()
        {
            // The DSN setter throws ArgumentException for a name that is not registered.
            Assert.Throws<ArgumentException>(() => new EvtTreeView()._DsnName = "NoSuchDsn");
        }

        [Fact]
        public void SitesTreeShowsLocalGroupsAndReturnsCheckedSystems()
        {
            // One site node appears, named by LocalSiteName. Groups and systems come out sorted by
            // name, unlike the domain tree, and PC7 appears although Module_Table lacks it.
            PmsSitesTree tree = new PmsSitesTree { CheckBoxes = true, LocalSiteName = "Head Office", DisplaySites = "1,x" };
            tree.CreateControl();
            tree.CreateTree();
            TreeNode site = tree.Nodes.Cast<TreeNode>().Single();
            Assert.Equal("Head Office", site.Text);
            Assert.Equal(new[] { "Desktops", "Servers" }, site.Nodes.Cast<TreeNode>().Select(n => n.Text));
            Assert.Equal(new[] { "DB1", "WEB1" }, site.Nodes[1].Nodes.Cast<TreeNode>().Select(n => n.Text));

            // Checking the Servers group puts its systems in SelectedSystems under the first site,
            // keyed by group name.
            MouseCheck(tree, site.Nodes[1]);
            EvtSites selected = tree.SelectedSystems;
            Assert.Equal(new[] { "DB1", "WEB1" }, selected.Sites[0].SysGroups.GroupsAndSystems["Servers"]);
        }
    }
}
