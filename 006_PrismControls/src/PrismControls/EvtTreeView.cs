/*
 * A WinForms TreeView that fills itself from a TreeUtility source as a category, domain or reports
 * tree, loads folders on demand and tracks checked leaf names. A public CreateTree picks the data
 * source (the DSN name, the default DSN, or a site's database file) and calls the private
 * CreateTree. For a domain tree that first loads the managed-system list, then initNodes() builds
 * the top level. Each folder gets a placeholder child tagged -1, which the expand and check
 * handlers swap for real children via initNodes(TreeNode); a non-empty selection list makes
 * folders load at once instead. TransferSelected copies checked leaves with their folder chain
 * into another TreeView and rebuilds the selection list from them.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace PrismControls
{
	/// <summary>
	/// Summary description for EvtTreeView.
	/// </summary>
	public class EvtTreeView : System.Windows.Forms.TreeView
	{
		#region Private variables
			/// <summary>
			/// Used by getDatabasePathForSite for the site lookup, and by CreateTree(type, siteId)
			/// for every non-reports tree except a site that has its own database file.
			/// </summary>
			private const string defaultDsn="issdb";
			/// <summary>
			/// Created only in the CreateTree overloads; initNodes and the expand and check
			/// handlers all read from it, so CreateTree must run before any node is loaded.
			/// </summary>
			private TreeUtility		treeUtility;
			
			/// <summary>
			/// When true, domain-tree leaves missing from _managedSystems are left out. CreateTree
			/// also copies it into TreeUtility.ManagedOnly, so set it before building.
			/// </summary>
			private bool			_managedOnly=true;
			/// <summary>
			/// Source for the parameterless CreateTree and for any reports tree.
			/// </summary>
			private string          dsnName="issdb";
			/// <summary>
			/// When not blank, initNodes adds one display root with an empty string tag, and every
			/// top-level item hangs under it.
			/// </summary>
			private string			rootName="";
			private ArrayList       _managedSystems=new ArrayList();
			/// <summary>
			/// Trimmed names of checked leaves. While it is non-empty, initNodes loads folders at
			/// once instead of adding placeholders, so preselected leaves can be found, checked and
			/// expanded.
			/// </summary>
			private ArrayList		m_SelectedLeaves=new ArrayList();
			private Color           _managedForeColor=Color.Blue;
			/// <summary>
			/// The EvtImageIndex constructor starts root and folder images at 0 and leaf images at
			/// 1.
			/// </summary>
			private EvtImageIndex	m_ImageIndex=new EvtImageIndex();
			private EVT_TREE_TYPES	m_TreeType=EVT_TREE_TYPES.CATAGORY_TREE;
		#endregion Private variables

		#region Constructor(s)
			public EvtTreeView()
			{
				// This call is required by the Windows.Forms Designer.
				InitializeComponent();
				// The control stays empty until CreateTree runs.
				Nodes.Clear();
			}
		#endregion Constructor(s)

		#region Private Event Handlers
			/// <summary>
			/// Fills a folder the first time it is expanded. A G-prefixed folder that returns no
			/// children is marked as not installed.
			/// </summary>
			private void EvtTreeView_AfterExpand(object sender, System.Windows.Forms.TreeViewEventArgs e)
			{
				TreeNode node=e.Node;
				string tag=node.Tag.ToString();
				// An empty tag marks the display root, which is never reloaded; only a folder whose
				// one child is the placeholder (tag -1) is loaded.
				if(tag.Trim()!="" && node.Nodes.Count==1 && Equals(node.Nodes[0].Tag,-1))
				{
					// The placeholder must go first, or it would remain beside the real children.
					node.Nodes.Clear();
					initNodes(node);
					// Both this handler and AfterCheck append the suffix, so the IndexOf test
					// keeps it from appearing twice.
					if(node.Nodes.Count==0)
					{
						int i=e.Node.Tag.ToString().IndexOf("G");
						if(i==0 && e.Node.Text.IndexOf("(Not Installed)")==-1)
							e.Node.Text+=" (Not Installed)";
					}
				}
			}

			/// <summary>
			/// Acts only on mouse clicks. Setting Checked in code raises AfterCheck again with a
			/// non-mouse action, so the changes below do not recurse. BeforeCheck has already
			/// replaced any placeholder, so a folder's real children are present here.
			/// </summary>
			private void EvtTreeView_AfterCheck(object sender, System.Windows.Forms.TreeViewEventArgs e)
			{
				if(e.Action==TreeViewAction.ByMouse)
				{
					//Check All Child Nodes
					if(e.Node.Nodes.Count>0)
					{
						foreach(TreeNode childNode in e.Node.Nodes)
						{
							// Only direct children without children of their own follow the
							// folder. Deeper levels, and child folders still holding a
							// placeholder, keep their state.
							if(childNode.Nodes.Count==0)
								childNode.Checked=e.Node.Checked;
						}
					}
					else if(e.Node.Nodes.Count==0)
					{
						// Any exception while reading the tag is swallowed, and the node keeps the
						// check the user gave it.
						try
						{
							//Check For Invalid Nodes
							int i=e.Node.Tag.ToString().IndexOf("G");
							if(i==0)
							{
								if(e.Node.Text.IndexOf("(Not Installed)")==-1)
									e.Node.Text+=" (Not Installed)";
								// A childless node whose tag starts with G can't stay checked; it
								// is unchecked again and its text is marked.
								e.Node.Checked=false;
							}
						}
						catch
						{
						}
					}
				}
			}

			/// <summary>
			/// Runs before the check state changes, so a folder about to be checked gets its real
			/// children. The tag test matches the int -1 placeholder, because ToString gives "-1".
			/// The node is then expanded either way, and AfterExpand finds no placeholder left.
			/// </summary>
			private void EvtTreeView_BeforeCheck(object sender, System.Windows.Forms.TreeViewCancelEventArgs e)
			{
				if(e.Action==TreeViewAction.ByMouse)
				{
					// If Dummy Node Exists
					if(e.Node.Nodes.Count==1)
					{
						TreeNode dumNode=e.Node.Nodes[0];
						if(dumNode.Tag.ToString()=="-1")
						{
							e.Node.Nodes.Clear();
							initNodes(e.Node);
						}
					}
					// Anyway Expand Before Check
					e.Node.Expand();
				}
			}
		#endregion Private Event Handlers
		
		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{ 
			this.Size=new System.Drawing.Size(144, 200);
			this.AfterExpand+=new System.Windows.Forms.TreeViewEventHandler(this.EvtTreeView_AfterExpand);
			this.AfterCheck+=new System.Windows.Forms.TreeViewEventHandler(this.EvtTreeView_AfterCheck);
			this.BeforeCheck+=new System.Windows.Forms.TreeViewCancelEventHandler(this.EvtTreeView_BeforeCheck);
		}
		#endregion

		#region Public Properties
			/// <summary>
			/// Throws ArgumentException for a name TreeUtility.IsValidDSN rejects. Read only when
			/// CreateTree builds a new TreeUtility.
			/// </summary>
			[Browsable(true)]
			public string _DsnName
			{
				get{return this.dsnName;}
				// The new value is stored only once it is valid.
				set
				{
					if(!TreeUtility.IsValidDSN(value))
					{
						throw new System.ArgumentException("Invalid Dsn Name:"+value);
					}
					this.dsnName=value;
				}
			}

			/// <summary>
			/// Read only while initNodes builds the top level, so a change shows after the next
			/// CreateTree.
			/// </summary>
			public string _RootName
			{
				get{return this.rootName;}
				set{this.rootName=value;}
			}

			/// <summary>
			/// The parameterless CreateTree builds this type; CreateTree(type, siteId) overwrites
			/// it.
			/// </summary>
			public EVT_TREE_TYPES _TreeType
			{
				get{return m_TreeType;}
				set{m_TreeType=value;}
			}

			/// <summary>
			/// Image Index to Use for Root Node
			/// </summary>
			public int _RootImageIndex
			{
				// Image indices are copied onto nodes only when they are created, so a change
				// affects only nodes loaded later.
				get{ return m_ImageIndex.Root;}
				set{ m_ImageIndex.Root=value;}
			}
			/// <summary>
			/// Image Index To Use for Root Selected Node
			/// </summary>
			public int _RootImageIndexSel
			{
				get{ return m_ImageIndex.RootSel;}
				set{ m_ImageIndex.RootSel=value;}
			}
			/// <summary>
			/// Image Index To Use For Node
			/// </summary>
			public int _NodeImageIndex
			{
				get{ return m_ImageIndex.Node;}
				set{ m_ImageIndex.Node=value;}
			}
			/// <summary>
			/// Image Index To Use for Selected Node
			/// </summary>
			public int _NodeImageIndexSel
			{
				get{ return m_ImageIndex.NodeSel;}
				set{ m_ImageIndex.NodeSel=value;}
			}
			/// <summary>
			/// Image Index To Use for Leaf
			/// </summary>
			public int _LeafImageIndex
			{
				get{ return m_ImageIndex.Leaf;}
				set{ m_ImageIndex.Leaf=value;}
			}
			/// <summary>
			/// Image Index To Use for Selected Leaf
			/// </summary>
			public int _LeafImageIndexSel
			{
				get{ return m_ImageIndex.LeafSel;}
				set{ m_ImageIndex.LeafSel=value;}
			}

			public bool _ManagedOnly
			{
				get{ return this._managedOnly;}
				set{ this._managedOnly=value;}
			}

			/// <summary>
			/// Applied only to domain-tree leaves found in the managed list.
			/// </summary>
			public Color _ManagedForeColor
			{
				get{ return this._managedForeColor;}
				set{ this._managedForeColor=value;}
			}
		
			/// <summary>
			/// Get joins trimmed names with commas, e.g. ["A", " B"] gives "A,B", and an empty list
			/// gives "". Set it before CreateTree so matching leaves come up checked.
			/// </summary>
			[Browsable(false)]
			public string _SelectedItems
			{
				get
				{	
					string s="";
					if(this.m_SelectedLeaves.Count>0)
					{
						foreach(string systemName in this.m_SelectedLeaves)
						{
							s+=systemName.Trim()+",";		
						}
						// Drops the trailing comma left by the loop: "A,B," becomes "A,B".
						s=s.Substring(0,s.Length-1);
					}
					return s;
				}
				set
				{	
					if(value.Trim()!="")
					{
						this.initSelectedList(value);
					}
					else
					{
						m_SelectedLeaves.Clear();
					}
				}
			}
		#endregion Public Properties

		#region Private Methods
			/// <summary>
			/// Looks up the site's Path_Name through the default DSN and appends the database file
			/// name. It returns "" when the lookup is blank or the file is missing. Example:
			/// "D:\S1" gives "D:\S1\Common\issdbv3.mdb" if that file exists.
			/// </summary>
			private string getDatabasePathForSite(int siteId)
			{
				string dbPath="";
				PmsDbUtil db=new PmsDbUtil(defaultDsn);
				string sqlQuery="";
				sqlQuery+="SELECT Path_Name ";
				sqlQuery+="FROM MP_Client_Detail ";
				// siteId is an int, so only digits and a sign reach the query.
				sqlQuery+="WHERE Client_Id="+siteId;
				dbPath=db.ExecuteScalar(sqlQuery,true);
				if(dbPath.Trim()!="")
				{
					dbPath+="\\Common\\issdbv3.mdb";
					if (!System.IO.File.Exists(dbPath))
						dbPath="";
				}
				return dbPath.Trim();
			}	

			/// <summary>
			/// Replaces the list with trimmed, distinct names in first-seen order, e.g. "b, a,b"
			/// gives [b, a].
			/// </summary>
			private void initSelectedList(string selectedLeaves)
			{
				this.m_SelectedLeaves.Clear();
				if(selectedLeaves.Trim()!="")
				{
					string[] sArray=selectedLeaves.Split(',');
					if(sArray.Length>0)
					{
						foreach(string item in sArray)
						{
							if(!this.m_SelectedLeaves.Contains(item.Trim()))
								this.m_SelectedLeaves.Add(item.Trim());
						}
						
					}
				}
			}

			/// <summary>
			/// Returns false whenever CheckBoxes is off, so no node is checked without visible
			/// check boxes.
			/// </summary>
			private bool isSelected(string leafName)
			{
				bool returnValue=false;
				if(this.CheckBoxes)
				{
					if(this.m_SelectedLeaves.Contains(leafName.Trim()))
						returnValue=true;
				}
				return returnValue;
			}
			
			/// <summary>
			/// Builds the top level. Category and reports trees start from tag "0", the domain tree
			/// from "". The root always gets the empty tag, which AfterExpand and TransferSelected
			/// use to recognise it. Returns false when the source has no items, though a root is
			/// still added.
			/// </summary>
			private bool initNodes()
			{
				bool			returnValue=true;
				string 			tag="";
				TreeNode		rootNode=null;
				ArrayList		nodes=new ArrayList();

				switch(m_TreeType)
				{
					case EVT_TREE_TYPES.CATAGORY_TREE:
						nodes=treeUtility.GetNodes("0","",this.m_TreeType);
						break;
					case EVT_TREE_TYPES.DOMAIN_TREE:
						nodes=treeUtility.GetNodes("","",this.m_TreeType);
						break;
					case EVT_TREE_TYPES.REPORTS_TREE:
						tag="";
						nodes=treeUtility.GetNodes("0","",this.m_TreeType);
						break;
				}
				// Add Root If Not Empty
				if(rootName.Trim()!="")
				{
					rootNode=new TreeNode(this.rootName);
					rootNode.Tag=tag;
					rootNode.ImageIndex=m_ImageIndex.Root;
					rootNode.SelectedImageIndex=m_ImageIndex.RootSel;
					Nodes.Add(rootNode);
				}
				
				if(nodes.Count>0)
				{
					TreeNode node=null;
					TreeNode dumNode=null;
					foreach(EvtNode eN in nodes)
					{
						node=new TreeNode(eN.Name);
						// Folder tags keep the source tag unchanged here, while
						// initNodes(TreeNode) strips G and stores an int for deeper folders.
						if(eN.IsNode)
						{
							dumNode=new TreeNode("Dummy");
							dumNode.Tag=-1;
							node.ImageIndex=m_ImageIndex.Node;
							node.Tag=eN.Tag;
							node.ImageIndex=m_ImageIndex.Node;
							node.SelectedImageIndex=m_ImageIndex.NodeSel;
							if(m_SelectedLeaves.Count>0)
							{
								initNodes(node);
							}
							else				
								node.Nodes.Add(dumNode);
						}
						else
						{
							// Top-level leaf tags are stored as strings.
							node.Tag=eN.Tag.ToString();
							
							//Set Image Index On Leaf
							node.ImageIndex=m_ImageIndex.Leaf;
							node.SelectedImageIndex=m_ImageIndex.LeafSel;

							//Apply Colors If Domain Tree
							if(this.m_TreeType==EVT_TREE_TYPES.DOMAIN_TREE)
							{
								// The node is not yet in a tree here, so an unmanaged leaf is
								// skipped instead of added.
								if(this.isManaged(eN.Name))
									node.ForeColor=this._managedForeColor;
								else if(this._managedOnly)
									continue;
							}
							// Leaves in a category or reports tree are always added; only the
							// domain filter above can skip one.
							node.Checked=isSelected(eN.Name);
						}
						if(rootNode==null)
						{
							Nodes.Add(node);
						}
						else
						{
							rootNode.Nodes.Add(node);
							rootNode.Expand();
							// A reports tree with a display root loads and expands each top-level
							// folder at once. Clear drops the placeholder, or any children loaded
							// just above, so nothing is added twice.
							if(m_TreeType==EVT_TREE_TYPES.REPORTS_TREE)
							{
								node.Nodes.Clear();
								initNodes(node);
								node.Expand();
							}
						}
					}
				}
				else
					returnValue=false;
				return returnValue;
			}
			/// <summary>
			/// Loads one level under Node by passing the parent's tag string and text to GetNodes.
			/// Returns false when nothing comes back. A child folder tag has every G removed and is
			/// parsed to int, e.g. "G12" becomes 12; any other non-digit throws FormatException.
			/// Once a checked leaf is seen, Node and all its ancestors are expanded.
			/// </summary>
			private bool initNodes(TreeNode Node)
			{
				bool returnValue=true;
				// Counts leaves checked from the selection list so far in this level.
				int SelCount=0;
				bool Check=true;
				ArrayList	nodes=treeUtility.GetNodes(Node.Tag.ToString(),Node.Text,this.m_TreeType);
				if(nodes.Count>0)
				{
					TreeNode childNode=null;
					TreeNode dumNode=null;
					foreach(EvtNode eN in nodes)
					{
						Check=true;
						childNode=new TreeNode(eN.Name);
						if(eN.IsNode)
						{
							dumNode=new TreeNode("Dummy");
							dumNode.Tag=-1;
							childNode.Tag=int.Parse(eN.Tag.Replace("G",""));
							childNode.ImageIndex=m_ImageIndex.Node;
							childNode.SelectedImageIndex=m_ImageIndex.NodeSel;
							// SPECIAL CASE 
							if(m_SelectedLeaves.Count>0)
							{
								initNodes(childNode);
							}
							else
								childNode.Nodes.Add(dumNode);
						}
						else
						{
							// Leaf tags become int when they parse, e.g. "15" becomes 15,
							// otherwise they stay strings such as "ABC".
							try
							{
								childNode.Tag=int.Parse(eN.Tag);
							}
							catch
							{
								childNode.Tag=eN.Tag;
							}
							childNode.ImageIndex=m_ImageIndex.Leaf;
							childNode.SelectedImageIndex=m_ImageIndex.LeafSel;
							childNode.Checked=isSelected(eN.Name);
							if(this.m_TreeType==EVT_TREE_TYPES.DOMAIN_TREE)
							{
								if(this.isManaged(eN.Name))
									childNode.ForeColor=this._managedForeColor;
								else if(_ManagedOnly)
									Check=false;
							}
							if(childNode.Checked)
								SelCount++; 
						}
						// Check is false only for an unmanaged domain leaf while _ManagedOnly is
						// set.
						if(Check)
							Node.Nodes.Add(childNode);
						// Runs inside the loop, so after the first checked leaf the expansion
						// repeats for each later item.
						if(SelCount>0)
						{
							Node.Expand();
							expandParentNode(Node);
						}
					}
				}
				else
					returnValue=false;
				return returnValue;
			}

			/// <summary>
			/// Exact match of the trimmed name against the list GetManagedSystems returned.
			/// </summary>
			private bool isManaged(string name)
			{
				bool returnValue=false;
				if(_managedSystems.Contains(name.Trim()))
					returnValue=true;
				return returnValue;
			}

			/// <summary>
			/// Walks up the parent chain recursively, expanding each ancestor; any exception stops
			/// the walk silently.
			/// </summary>
			private void expandParentNode(TreeNode childNode)
			{
				TreeNode parentNode=childNode.Parent;
				try
				{
					if(parentNode!=null)
					{
						parentNode.Expand();
						expandParentNode(parentNode);
					}
				}
				catch
				{}
			}
		
			/// <summary>
			/// Returns an untitled node holding copies of source's checked leaves, plus copies of
			/// subfolders that end up non-empty. It adds each copied leaf's text to
			/// m_SelectedLeaves. A folder that still holds only its unchecked placeholder yields
			/// nothing and is dropped.
			/// </summary>
			private TreeNode transferSelected(TreeNode source)
			{
				TreeNode returnValue=new TreeNode();
				foreach(TreeNode node in source.Nodes)
				{
					if(node.Nodes.Count>0)
					{
						TreeNode childNode=new TreeNode();
						childNode=transferSelected(node);
						childNode.Tag=node.Tag;
						childNode.Text=node.Text;
						childNode.ImageIndex=node.ImageIndex;
						childNode.SelectedImageIndex=node.SelectedImageIndex;
						if(childNode.Nodes.Count>0)
							returnValue.Nodes.Add(childNode);		
					}
					else if(node.Checked)
					{
						TreeNode leafNode=new TreeNode();
						leafNode.Tag=node.Tag;
						leafNode.Text=node.Text;
						leafNode.ImageIndex=node.ImageIndex;
						leafNode.SelectedImageIndex=node.SelectedImageIndex;
						returnValue.Nodes.Add(leafNode);	
						m_SelectedLeaves.Add(node.Text);
					}
				}
				return returnValue;
			}
		#endregion Private Methods

		#region Public methods
			/// <summary>
			/// Rebuilds from dsnName using the current _TreeType.
			/// </summary>
			[Description("Helps To Create Tree wiew")]
			public void CreateTree()
			{
				// treeUtility has to be built before initNodes, which reads from it.
				this.Nodes.Clear();
				this.treeUtility=new TreeUtility(this.dsnName);
				treeUtility.ManagedOnly=_managedOnly;
				this.CreateTree(this.m_TreeType);
			}
		
			/// <summary>
			/// Picks the source: for siteId &gt; 0 and a non-reports tree, the site's database
			/// file, or defaultDsn when none is found. A reports tree always uses dsnName, and
			/// siteId &lt;= 0 with a non-reports tree uses defaultDsn. Example: siteId 0 with
			/// CATAGORY_TREE reads defaultDsn.
			/// </summary>
			[Description("Helps To Create Tree wiew")]
			public void CreateTree(EVT_TREE_TYPES treeType,int siteId)
			{
				if(siteId>0)
				{
					if(treeType!=EVT_TREE_TYPES.REPORTS_TREE)
					{
						string dbPath="";
						dbPath=getDatabasePathForSite(siteId);
						if(dbPath.Trim()!="")
						{
							treeUtility=new TreeUtility(dbPath,"");
							treeUtility.ManagedOnly=_ManagedOnly;
						}
						else
						{
							treeUtility=new TreeUtility(defaultDsn);
							treeUtility.ManagedOnly=_ManagedOnly;
						}
					}
					else
					{
						treeUtility=new TreeUtility(dsnName);
						treeUtility.ManagedOnly=_ManagedOnly;
					}
				}
				else
				{
					if(treeType!=EVT_TREE_TYPES.REPORTS_TREE)
					{
						treeUtility=new TreeUtility(defaultDsn);
						treeUtility.ManagedOnly=_ManagedOnly;
					}
					else
					{
						treeUtility=new TreeUtility(dsnName);
						treeUtility.ManagedOnly=_ManagedOnly;
					}
				}
				this.CreateTree(treeType);
			}
				
			/// <summary>
			/// m_TreeType is set before initNodes because it switches on it. For a domain tree, the
			/// managed list must be loaded first because leaf filtering reads it.
			/// </summary>
			private void CreateTree(EVT_TREE_TYPES treeType)
			{
				if(treeType==EVT_TREE_TYPES.DOMAIN_TREE)
				{
					this._managedSystems=treeUtility.GetManagedSystems();
				}
				this.m_TreeType=treeType;
				this.Nodes.Clear();
				initNodes();
			}

			/// <summary>
			/// Transfer Selected Nodes From 
			/// This Object To Another
			/// </summary>
			public bool TransferSelected(TreeView destinationTreeView)
			{
				return TransferSelected(destinationTreeView,false);
			}

			/// <summary>
			/// Returns false and changes nothing for a null destination. Otherwise it clears the
			/// destination, shares this ImageList and rebuilds the selection list from what is
			/// copied. It returns true if any node was copied. The display root becomes "SELECTED "
			/// plus the title, e.g. "SELECTED CATEGORIES" for a category tree.
			/// </summary>
			public bool TransferSelected(TreeView destinationTreeView,bool displayRoot)
			{
				bool returnValue=false;
				if(destinationTreeView!=null)
				{
					// The list is rebuilt from scratch, so afterwards _SelectedItems reports
					// exactly the transferred leaves.
					this.m_SelectedLeaves=new ArrayList();
					destinationTreeView.Nodes.Clear();
					destinationTreeView.ImageList=this.ImageList;
					foreach(TreeNode node in this.Nodes)
					{
						// Every top-level node needs a non-null Tag; the display root's is "".
						string tag=node.Tag.ToString();
						TreeNode childNode=new TreeNode();
						if(tag.Trim()=="" )
						{
							childNode=transferSelected(node);
							childNode.Tag="-1";
							childNode.Text="SELECTED "+this._RootTitle;
						}
						else
							childNode=transferSelected(node);
						if(childNode.Nodes.Count>0)
						{
							// The display root keeps its "SELECTED ..." text.
							if(tag.Trim()!="")
								childNode.Text=node.Text;
							childNode.ImageIndex=node.ImageIndex;
							childNode.SelectedImageIndex=node.SelectedImageIndex;
							destinationTreeView.Nodes.Add(childNode);
							returnValue=true;
						}
						else if(node.Checked)
						{
							childNode.Text=node.Text;
							childNode.ImageIndex=node.ImageIndex;
							childNode.SelectedImageIndex=node.SelectedImageIndex;
							destinationTreeView.Nodes.Add(childNode);
							m_SelectedLeaves.Add(node.Text);
							returnValue=true;
						}
					}
					destinationTreeView.ExpandAll();
				}
				return returnValue;
			}
	
			/// <summary>
			/// Title used for the transferred display root; an enum value not listed gives "".
			/// </summary>
			private string _RootTitle
			{
				get
				{
					string returnValue="";
					switch(this.m_TreeType)
					{
						case EVT_TREE_TYPES.CATAGORY_TREE:
							returnValue="CATEGORIES";
							break;
						case EVT_TREE_TYPES.REPORTS_TREE:
							returnValue="REPORT";
							break;
						case EVT_TREE_TYPES.DOMAIN_TREE:
							returnValue="SYSTEMS";
							break;
					}
					return returnValue;
				}
			}
		#endregion Public methods
	}
}
