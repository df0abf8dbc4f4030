/*
 * Two small value types for the tree view: EvtNode, one item of a tree level with its tag, display
 * name and folder flag, and EvtImageIndex, the ImageList indices for root, folder and leaf nodes,
 * normal and selected.
 */
using System;

public class EvtNode
{
	public readonly string Tag="0";
	public readonly string Name="";
	/// <summary>
	/// True marks a folder whose children load later; false marks a leaf. The constructor
	/// overwrites all three initial values.
	/// </summary>
	public readonly bool IsNode=true;
	public EvtNode(string tag,string name,bool isNode)
	{
		this.Tag=tag;
		this.Name=name;
		this.IsNode=isNode;
	}
}

public class EvtImageIndex
{
	#region Constructor(s)
		/// <summary>
		/// Root and folder images default to index 0, leaves to index 1.
		/// </summary>
		public EvtImageIndex()
		{
			this.Root=0;
			this.RootSel=0;
			this.Node=0;
			this.NodeSel=0;
			this.Leaf=1;
			this.LeafSel=1;
		}
		#endregion  Constructor(s)

	#region Private Member(s)
		private int m_Root;
		private int m_RootSel;
		private int m_Node;
		private int m_NodeSel;
		private int m_Leaf;
		private int m_LeafSel;
	#endregion  Private Member(s)

	#region Public Properties
		public int Root
		{
			get{return m_Root;}
			set{ m_Root=value;}
		}
		/// <summary>
		/// Root Selected Index
		/// </summary>
		public int RootSel
		{
			get{return m_RootSel;}
			set{ m_RootSel=value;}
		}

		public int Node
		{
			get{return m_Node;}
			set{ m_Node=value;}
		}

		public int NodeSel
		{
			get{return m_NodeSel;}
			set{ m_NodeSel=value;}
		}

		public int Leaf
		{
			get{return m_Leaf;}
			set{ m_Leaf=value;}
		}

		public int LeafSel
		{
			get{return m_LeafSel;}
			set{ m_LeafSel=value;}
		}
	#endregion  Public Properties
}
