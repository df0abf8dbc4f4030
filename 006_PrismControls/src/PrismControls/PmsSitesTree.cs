/*
 * Shows a three-level check-box tree of sites, their system groups and the systems in each group,
 * built from an EvtSites collection that is either passed in or fetched through
 * PrismSystemTreeUtil using the display properties. Each node's Tag starts with a prefix naming
 * its level, and the check and expand handlers test that Tag to pick out group nodes and label
 * childless ones as not installed. Mouse checks on a parent push its state down to its leaf
 * children. Reading SelectedSystems walks the tree back into a fresh EvtSites holding only the
 * checked systems.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PrismControls
{
	public class PmsSitesTree : TreeView
	{		
		/// <summary>
		/// Tag prefixes for site, group and system nodes. SelectedSystems strips the site prefix by
		/// its length, and the handlers find group nodes by the leading G of the group prefix.
		/// </summary>
		private const string _pfSite = "ST^";
		private const string _pfGroup = "GR^";
		private const string _pfSystem = "SY^";
		
		private int _imageIndexSite;
		private int _imageIndexGroup;
		private int _imageIndexSystem;

		private bool _showLocal = true;
		private string _localSiteName = "Local";
		private string _sitesIdsToDisplay = "";
		private EvtSites _selectedSystems = new EvtSites();

        #region Constructor
        public PmsSitesTree()
		{   
			InitializeComponent();
		}

        private void InitializeComponent()
		{
			this.Size = new System.Drawing.Size(144, 200);
	
			this.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.EvtTreeView_AfterCheck);
			this.BeforeCheck += new System.Windows.Forms.TreeViewCancelEventHandler(this.EvtTreeView_BeforeCheck);
			this.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.EvtTreeView_AfterExpand);
            this.ResumeLayout(false);
        }

		#endregion Constructor		
   	   //*******************START EVT TREE METHODS *************
       //1----------------------------------------------------------------
       //Function Name: EvtTreeView_AfterExpand
       //Purpose: Event handler for After Expand event.
       //         This marks the Groups here which are to be marked as "Not Installed"
       //Inputs:
       //			sender: TreeView
       //			e: TreeViewEvent Args
       //Return Value: None

       private void EvtTreeView_AfterExpand(object sender,System.Windows.Forms.TreeViewEventArgs e) 
       {
            TreeNode node = e.Node;
            string tag = node.Tag.ToString();
            // Only a node with a non-blank Tag and no children is relabelled here.
            if (tag.Trim() != "" && node.Nodes.Count == 0)
            {
                // Only group tags start with G, since site and system tags both start with S, so
                // this singles out an empty group; the Text check keeps the suffix from being
                // added twice.
                int prefixIndex = e.Node.Tag.ToString().IndexOf("G");
                if (prefixIndex == 0 && e.Node.Text.IndexOf("(Not Installed)") == -1)
                {
                    e.Node.Text = e.Node.Text + " (Not Installed)";
                }
            }
            
       }
       //1----------------------------------------------------------------
       //Function Name: EvtTreeView_AfterCheck
       //Purpose: Event handler for After check event.
       //         This marks all child nodes of the Parent as Is
       //Inputs:
       //			sender: TreeView
       //			e: TreeViewEvent Args
       //Return Value: None

       private void EvtTreeView_AfterCheck(object sender,System.Windows.Forms.TreeViewEventArgs e) 
       {
           
           // Setting Checked in code below raises AfterCheck again with a non-mouse action, so
           // this guard keeps those changes from re-entering the handler.
           if (e.Action == System.Windows.Forms.TreeViewAction.ByMouse) 
           {
               if (e.Node.Nodes.Count > 0) 
               {
                   foreach (TreeNode tn in e.Node.Nodes) 
                   {
                       // Only leaf children follow the parent; children with their own children
                       // are skipped, so checking a site node leaves the systems under its groups
                       // unchanged.
                       if (tn.Nodes.Count == 0) 
                       {
                           tn.Checked = e.Node.Checked;
                       }
                   }
               } 
               else if(e.Node.Nodes.Count == 0) 
               {
                   try 
                   {
                       // A childless node whose Tag starts with G is an empty group, so it gets
                       // the not-installed label and cannot stay checked; any exception here, such
                       // as from a missing Tag, is swallowed.
                       int prefixIndex = e.Node.Tag.ToString().IndexOf("G");

                       if(prefixIndex == 0)
                       {
                           if(e.Node.Text.IndexOf("(Not Installed)") == -1)
                           {
                               e.Node.Text = e.Node.Text + " (Not Installed)";
                           }
                           e.Node.Checked = false;
                       }
                   } 
                   catch 
                   {
                   }
               }
           }
       }

        //1----------------------------------------------------------------
       //Function Name: EvtTreeView_BeforeCheck
       //Purpose: Event handler for Before-Check event.
       //         This expands the parents node + if the child node under the parent
       //         has -1 Tag.
       //               it Clears all the child nodes
       //Inputs:
       //			sender: TreeView
       //			e: TreeViewEvent Args
       //Return Value: None

       private void EvtTreeView_BeforeCheck(object sender,System.Windows.Forms.TreeViewCancelEventArgs e) 
       {
           if (e.Action == System.Windows.Forms.TreeViewAction.ByMouse) 
           {
               // A single child tagged "-1" is treated as a placeholder and removed before the
               // node is expanded, so the expansion shows no dummy entry.
               if (e.Node.Nodes.Count == 1) 
               {
                   TreeNode tn = e.Node.Nodes[0];
                   if (tn.Tag.ToString() == "-1") 
                   {
                       e.Node.Nodes.Clear();
                   }
               }
               // Every mouse click on a check box also expands the node, whether it is being
               // checked or unchecked.
               e.Node.Expand();
           }
       }
       #region Properties
       [Browsable(true)]
		public int ImageIndexSystem 
		{
			get { return _imageIndexSystem; }
			set { _imageIndexSystem = value; }
		}
			
		[Browsable(true)]
		public int ImageIndexGroup 
		{
			get { return _imageIndexGroup; }
			set { _imageIndexGroup = value; }
		}

		[Browsable(true)]
		public int ImageIndexSite
		{
			get { return _imageIndexSite; }
			set { _imageIndexSite = value;}
		}

		[Browsable(true)]
		public bool ShowLocalSystemGroups 
		{
			get { return _showLocal; }
			set { _showLocal = value;}
		}

		[Browsable(true)]
		public string LocalSiteName
		{
			get { return _localSiteName; }
			// Blank or whitespace input falls back to "Local"; other values are stored trimmed,
			// e.g. "  East " becomes "East".
			set { _localSiteName = (value.Trim() == "" ? "Local": value.Trim()); }
		}

		[Browsable(true)]
		public string DisplaySites
		{
			get { return _sitesIdsToDisplay; }
			set { _sitesIdsToDisplay = value; }
		}

        public EvtSites SelectedSystems
		{
			get
			{
				// Each read builds a new EvtSites from the current check states, so the result
				// reflects the tree at the moment of the call.
				_selectedSystems = new EvtSites();
		
				int iSiteCode = 0;
				string siteTag = "";
				string sSiteName= "";
		
				foreach(TreeNode siteNode in this.Nodes)
                {
                    iSiteCode = 0;
                    siteTag = "";
					sSiteName= "";

					siteTag = siteNode.Tag.ToString();
					sSiteName= siteNode.Text;
                
                    // The site id follows the ST^ prefix, e.g. Tag "ST^12" gives "12" and site
                    // code 12; int.Parse throws if that remainder is not an integer.
                    siteTag = siteTag.Substring(_pfSite.Length);                
                    iSiteCode = int.Parse(siteTag);

					// Check state is read only on third-level nodes, so a checked site or group
					// node adds nothing by itself.
					foreach(TreeNode groupNode in siteNode.Nodes)
					{
						string groupName = groupNode.Text;

						foreach(TreeNode systemNode in groupNode.Nodes)
						{
							string systemName = systemNode.Text;
							if(systemNode.Checked)
							{
								_selectedSystems.Add(iSiteCode, sSiteName, groupName, systemName);
							}
						}
					}
                }
                
                return _selectedSystems;
				
			}
			set
			{
				_selectedSystems = value;
			}
		}
		#endregion
		
		#region Private Methods

		/// <summary>
		/// Appends nodes to the current tree without clearing it; the image indexes must be set
		/// before this runs because each node copies them when it is created.
		/// </summary>
		private void generateSystemTree(EvtSites sites)
		{
			foreach(int siteId in sites.Sites.Keys)
			{
				EvtSiteInfo esite = (EvtSiteInfo)sites.Sites[siteId];

				string siteName = esite.SiteName;
							
				TreeNode tnSite = new TreeNode();
				tnSite.Text = siteName;
                tnSite.Tag = _pfSite + siteId.ToString();
                tnSite.ImageIndex = _imageIndexSite;
                this.Nodes.Add(tnSite);

				foreach(string grpName in esite.SysGroups.GroupsAndSystems.Keys)
				{
					TreeNode tnGroup = new TreeNode();
                    tnGroup.Text = grpName;
                    // A group Tag also records the site id and name, e.g. site 12 named North with
                    // group Pumps gives "GR^12^North^Pumps".
                    tnGroup.Tag = _pfGroup + siteId.ToString() + "^" + siteName + "^" + grpName;
                    tnGroup.ImageIndex = _imageIndexGroup;
                    tnSite.Nodes.Add(tnGroup);

					// Each group key maps to a List<string> of system names, and the cast fails if
					// the stored value has another type.
					List<string> sysList = (List<string>)esite.SysGroups.GroupsAndSystems[grpName];
					foreach(string sysName in sysList)
					{
						TreeNode tnSys = new TreeNode();
                        tnSys.Text = sysName;
                        tnSys.Tag = _pfSystem + sysName;
                        tnSys.ImageIndex = _imageIndexSystem;
                        tnGroup.Nodes.Add(tnSys);
					}				
				}
			}
		}

		public void CreateTree(EvtSites sites)
		{
			//First clear the tree and then load tree
			Nodes.Clear();

			generateSystemTree(sites);
		}

		public void CreateTree()
		{
			// Unlike the overload that takes sites, this one does not clear Nodes, so the fetched
			// sites are added after any nodes already present; the three display properties are
			// copied into the helper before GetSites is called.
			PrismSystemTreeUtil systemTree = new PrismSystemTreeUtil();
			systemTree.ShowLocal = _showLocal;
			systemTree.SiteIds = _sitesIdsToDisplay;
			systemTree.LocalSiteName = _localSiteName;

			EvtSites sites = systemTree.GetSites();

			generateSystemTree(sites);


		}
		#endregion Private Methods            

	}
}
