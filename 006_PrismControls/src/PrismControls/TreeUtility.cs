using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
#region Custom namespaces
using Microsoft.Win32;
#endregion

namespace PrismControls
{
	/// <summary>
	/// Serves treeview related data to EventConfigurator control.
	/// </summary>
	public class TreeUtility: PmsUIBase
	{
        #region Private datamembers
        private bool _managedOnly = false;
        #endregion
		#region Constructors
		/// <summary>
		/// Data Base connection is established here.
		/// </summary>
		/// <param name="dsnName">odb Data Source Name.</param>
		public TreeUtility(string dsnName): base(dsnName)
		{
		}
        /// <summary>
        /// Data Base connection is established here.
        /// </summary>
        /// <param name="database">Database name.</param>
        /// <param name="server">Server name.</param>
        public TreeUtility(string database, string server) : base(database, server)
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets number of systems belonged to a group.
        /// </summary>
        public int SystemsCount
		{
			get
			{
                return getCount("System_Group");
			}
		}
        /// <summary>
        /// This is write-only and only changes the root query of the domain tree.
        /// </summary>
        public bool ManagedOnly
        {
            set
            {
                _managedOnly = value;
            }
        }
		#endregion

		#region Public member functions
		/// <summary>
		/// Gets the result collection of nodes for a selected tree node.
		/// </summary>
		/// <param name="tag">Tag value of that node.</param>
		/// <param name="name">Node name.</param>
		/// <param name="treeType">The type of the tree selected.</param>
		/// <param name="useDefault">If there are systems in DB but groups not created then show systems.</param>
		/// <returns>The array list of child nodes.</returns>
		private ArrayList GetNodes(string tag, string name, EVT_TREE_TYPES treeType, bool useDefault)
		{
			ArrayList siblingList = new ArrayList();
            switch (treeType)
            {
                case EVT_TREE_TYPES.CATAGORY_TREE:
                    {
                        // Category group tags carry a "G" prefix added when the tree is built, so
                        // it is removed before parsing, e.g. "G12" becomes 12. Every "G" in the
                        // string is removed, not only the leading one.
                        tag = tag.Replace("G", "").Trim();
                        siblingList = getCategoryGroupHierarchy(int.Parse(tag));
                    }
                    break;

                case EVT_TREE_TYPES.DOMAIN_TREE:
                    {
                        siblingList = getDomainSystemsHierarchy(tag, useDefault);
                    }
                    break;

                case EVT_TREE_TYPES.REPORTS_TREE:
                    {
                        siblingList = getReportGroupHierarchy(int.Parse(tag));
                    }
                    break;
            }
			return siblingList;
		}
		/// <summary>
		/// Gets systems hierarchy for a particular domain.
		/// </summary>
		/// <param name="domainName">The group name for which all systems have to returned.
		/// If this parameter is empty then all groups is returned.</param>
		private ArrayList getDomainSystemsHierarchy(string domainName)
		{
			return getDomainSystemsHierarchy(domainName, false);
		}
		private bool checkForDefaultGroup()
		{
			bool foundSystem = false;
			string sqlText =  "";
			// Counts systems in Module_Table that have no row in System_Group. Any such system
			// makes the Default Group node appear.
			sqlText = "SELECT COUNT( mt.System_Name)";
			sqlText += "  FROM Module_Table AS mt LEFT JOIN System_Group AS sg ON mt.System_Name = sg.System_Name";
			sqlText += " WHERE  sg.Group_Name IS NULL";
			if (getRecordCount(sqlText)>0)
			{
				foundSystem = true;
			}
			return foundSystem;
		}
		
		private ArrayList getDomainSystemsHierarchy(string domainName, bool useDefault)
		{
			bool foundSystem = false;
			bool isParent = true;
            string sqlText = "";
			string defaultGroup = "Default Group";
			ArrayList siblingList = new ArrayList();
            if (domainName.Trim() == "")
            {
				if (!useDefault)
				{
					foundSystem = checkForDefaultGroup();
                    // A LEFT JOIN lists every group. An INNER JOIN keeps only groups with at least
                    // one system in Module_Table.
                    string joinType = "LEFT JOIN";
                    if (_managedOnly)
                    {
                        joinType = "INNER JOIN";
                    }
                    sqlText = "SELECT DISTINCT SG.Group_Name AS [Group] ";
                    sqlText += " FROM System_Group AS SG " + joinType + " Module_Table AS MT " ;
                    sqlText += "  ON SG.System_Name = MT.System_Name ";
                    sqlText += " ORDER BY SG.Group_Name";
                }
				else
                {
                    // useDefault means System_Group is empty, so the root shows the systems with
                    // Module_ID 1 as leaves instead of groups.
                    isParent = false;
                    sqlText = "SELECT DISTINCT System_Name ";
                    sqlText += "  FROM Module_Table ";
                    sqlText += " WHERE Module_ID=1";
				}
            }
			else
			{
				isParent = false;
				// "Default Group" has no System_Group rows. It stands for the Module_Table systems
				// that have no matching group row.
				if (domainName.Trim() == defaultGroup)
				{
					sqlText = "SELECT mt.System_Name AS System_Name";
					sqlText += " FROM Module_Table AS mt LEFT JOIN System_Group AS sg ON mt.System_Name = sg.System_Name ";
					sqlText += "WHERE  sg.Group_Name IS NULL";
				}
				else
				{
					sqlText = "SELECT Group_Name,System_Name ";
					sqlText += "  FROM System_Group ";
					// Single quotes are doubled for the SQL literal, e.g. O'Brien becomes
					// O''Brien.
					sqlText += " WHERE Group_Name='" + domainName.Replace("'", "''") +"'";
				}
			}



			IDataReader dataReaderObj= getDataReader(sqlText);
            
			if (dataReaderObj != null)
			{
				string tag = "";
				string nodeText = "";

				while (dataReaderObj.Read())
				{
					tag = dataReaderObj.GetValue(0).ToString(); 
					// The root group query returns only one column, so GetValue(1) throws and the
					// group name is also used as the text.
					try
					{
						nodeText = dataReaderObj.GetValue(1).ToString(); 
					}
					catch
					{
						nodeText = tag;
					}

					EvtNode nodeObj = new EvtNode(tag, nodeText, isParent);
					siblingList.Add(nodeObj);
				}
				dataReaderObj.Close();

				// The synthetic "Default Group" is added after the sorted groups, and only to the
				// root list, when some system belongs to no group.
				if (isParent)
				{
					if (foundSystem)
					{
						EvtNode def = new EvtNode(defaultGroup,defaultGroup, isParent);
						siblingList.Add(def);
					}
				}
			}
			return siblingList;
		}

		/// <summary>
		/// Gets event category group hierarchy for a particular parent group.
		/// </summary>
		/// <param name="groupId">The parent group id for which all nodes have to returned.
		/// If this parameter is zero then the root group is used.</param>
		/// <returns>Nodes represents the events hierarchy.</returns>
		private  ArrayList getCategoryGroupHierarchy(int groupId)
		{
			string sqlText  = "";
			// Zero stands for the root. The real root id is the group whose Parent_ID is 0, looked
			// up through executeScalar.
			if (groupId == 0)
			{
				sqlText = "SELECT Group_Id ";
				sqlText += " FROM Group_Master ";
				sqlText += "WHERE Parent_ID ="  + groupId;
				groupId =  executeScalar(sqlText);
			}
			 
			ArrayList arrList = new ArrayList();
			ArrayList siblingList = new ArrayList();

			sqlText = "SELECT Group_Id,Group_Name,Parent_ID ";
			sqlText += "FROM Group_Master ";
			sqlText += "WHERE Parent_ID ="  + groupId;
			arrList.Add(sqlText);

			sqlText = "SELECT CG.Category_ID,CG.Category_Name,";
			sqlText += "CGR.Category_ID,CGR.Group_ID ";
			sqlText += "FROM Category_Group AS CG ";
			sqlText += "INNER JOIN Category_Group_Relation AS CGR ";
			sqlText += "ON CG.Category_ID=CGR.Category_ID ";
			sqlText += "WHERE CGR.Group_ID=" + groupId;
			arrList.Add(sqlText);

			int count = 0;
			foreach (string strSQL in arrList)
			{
				bool isParent = false;
				// The order of arrList matters: the first query returns child groups, which become
				// parent nodes, and the second returns categories, which become leaves.
				if (count == 0)
				{
					isParent = true;
				}
                IDataReader dataReaderObj = getDataReader(strSQL);
				if (dataReaderObj != null)
				{
					try
					{                       
						while (dataReaderObj.Read())
						{
							string tag = dataReaderObj.GetValue(0).ToString();
							if (isParent)
							{
								// The "G" prefix marks a group node. GetNodes strips it again
								// before the next lookup.
								tag = "G"+tag;
							}
							EvtNode nodeObj = new EvtNode(tag, dataReaderObj.GetValue(1).ToString(), isParent);
							siblingList.Add(nodeObj);
						}
					}
					finally
					{
						dataReaderObj.Close();
					} 
				}
				// count advances even when a query returns no reader, so the second query is
				// always the category list.
				count++;
			}
			return siblingList;
		}

		/// <summary>
		/// Gets the report groups hierarchy for a particular parent report group.
		/// </summary>
		/// <param name="groupId">Id of the parent report group.</param>
		/// <returns>The Array list collection of nodes.</returns>
		private ArrayList getReportGroupHierarchy(int groupId)
		{
			string sqlText  = "";
			ArrayList arrList = new ArrayList();
			bool isParent = true;
			ArrayList siblingList = new ArrayList();
			sqlText = "SELECT DISTINCT rm.ReportId AS RId, rm.ReportName AS  RName ";
			sqlText += "FROM (Cnfg_Reports_Mast rm INNER JOIN Cnfg_Reports_Group_Rel  grl  ";
			sqlText += "ON rm.ReportId =grl.ReportId) ";
			sqlText += "WHERE grl.GroupId="  + groupId + " ";
			sqlText += "AND rm.Status=1";
			arrList.Add(sqlText);

			sqlText = "SELECT DISTINCT gm.GroupId AS GId, gm.GroupName AS GName ";
			sqlText += "FROM (Cnfg_Reports_Group_Mast gm ";
			sqlText += "INNER JOIN Cnfg_Reports_Group_Rel  grl  ";
			sqlText += "ON gm.GroupId =grl.GroupId ) ";
			sqlText += "WHERE gm.ParentId="  + groupId;
			arrList.Add(sqlText);
			int count = 0;
			foreach (string strSQL in arrList)
			{
				// Reports from the first query are leaves and are listed before the subgroups from
				// the second query, which are parents.
				if (count == 1)
				{
					isParent = true;
				}
				else
				{
					isParent = false;
				}
				IDataReader dataReaderObj= getDataReader(strSQL);
				if (dataReaderObj != null)
				{
					string tag = "";
					string nodeText = "";
					while (dataReaderObj.Read())
					{
						tag = dataReaderObj.GetValue(0).ToString(); 
						try
						{
							nodeText = dataReaderObj.GetValue(1).ToString(); 
						}
						catch
						{
							nodeText = tag;
						}
						EvtNode nodeObj = new EvtNode(tag, nodeText, isParent);
						siblingList.Add(nodeObj);
					}
					dataReaderObj.Close();
				}
				// count advances even when a query returns no reader, so the second query is still
				// treated as the group list.
				count++;
			}
			return siblingList;
		}

		/// <summary>
		/// Gets the names of the managed systems.
		/// </summary>
		/// <returns>The list of system names.</returns>
        public ArrayList GetManagedSystems()
		{
			ArrayList systemsList =  new ArrayList();
			string sqlText = "";
            sqlText += "SELECT System_Name ";
            sqlText += "FROM Module_Table ";

			IDataReader dataReaderObj =  getDataReader(sqlText);
			if (dataReaderObj != null)
			{
				while (dataReaderObj.Read())
				{
                    // Every row of Module_Table is returned, so a system that appears in several
                    // rows is listed more than once.
                    string systemName = dataReaderObj["System_Name"].ToString();
					systemsList.Add(systemName);
				}
				dataReaderObj.Close();
			}
            return systemsList;
		}
		/// <summary>
		/// Gets the result collection of nodes for a selected tree node.
		/// </summary>
		/// <param name="tag">Tag value.</param>
		/// <param name="name">Node name.</param>
		/// <param name="treeType">The type of the tree selected.</param>
		/// <returns>The array list of child nodes.</returns>
		public ArrayList GetNodes(string tag, string name, EVT_TREE_TYPES treeType)
		{
			bool useDefault = false;
			if (treeType == EVT_TREE_TYPES.DOMAIN_TREE)
			{
				int systemCount = 0;
				systemCount = getCount("System_Group");
				// With no rows in System_Group, the domain tree falls back to listing systems
				// directly.
				if (systemCount <= 0)
				{
					useDefault = true;
				}
			}
			return this.GetNodes(tag, name, treeType, useDefault);
		}
		/// <summary>
		/// Function to check whether a dsn exists or not .
		/// </summary>
		/// <param name="dsnName">Name of the dsn to validat.</param>
		/// <returns>true if found.</returns>
		public static bool IsValidDSN(string dsnName)
		{
			bool found =  false;
			RegistryKey localKey =  Registry.LocalMachine;
			// Only machine-wide DSNs registered under HKLM are searched; like ODBC, the name is
			// matched without regard to case.
			localKey = localKey.OpenSubKey(@"SOFTWARE\ODBC\ODBC.INI");
			string[] dsns = localKey.GetSubKeyNames();
			localKey.Close();

			foreach (string dsn in dsns)
			{
				if (string.Equals(dsn, dsnName, StringComparison.OrdinalIgnoreCase)) 
				{
					found = true;
					break;
				}
			}
			return found;
		}
		#endregion
    }
}
