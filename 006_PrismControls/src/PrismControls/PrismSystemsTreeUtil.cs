/*
 * Gathers, for each site, system names grouped by group name, reading a local ODBC source and each
 * configured site's Access database. GetSites reads the site list from MP_Client_Detail,
 * optionally filtered by SiteIds, and keeps only sites whose database file exists. It then fills
 * each site's groups from its System_Group table, with the local site under id 0 added first when
 * ShowLocal is set. EvtSites, EvtSiteInfo, EvtSystemsGroups and EvtSystems hold the result as site
 * id, then groups, then system names. Read failures are swallowed, so a failed query yields a
 * shorter or empty result rather than an exception.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Data.Odbc;
using System.Collections.Generic;
using System.IO;

namespace PrismControls
{
	#region Enumeration Helper Classes
		public class EvtSystems:List<string>
		{
			/// <summary>
			/// Hides List.Add to skip duplicates, but only for calls made through an EvtSystems
			/// reference; through List&lt;string&gt; or IList the base Add runs.
			/// </summary>
			public new void Add(string item)
			{
				if(!this.Contains(item))
				{
					base.Add(item);
				}
			}
		
			/// <summary>
			/// Keeps a trailing comma, e.g. ["A","B"] gives "A,B,"; empty gives "".
			/// </summary>
			public string ItemsCsv
			{
				get
				{
					string ss="";
					foreach(string item in this)
					{
						ss+=item+",";		
					}
					return ss;
				}
			}
		}

		[Serializable]
		public class EvtSystemsGroups
		{
			private Dictionary<string,EvtSystems> _systemGroups
				=new Dictionary<string,EvtSystems>();
			public EvtSystemsGroups()
			{}
				
			public Dictionary<string,EvtSystems> GroupsAndSystems
			{
				get{return this._systemGroups;}
			}

			/// <summary>
			/// Creates the group on first use; a repeated system name in a group is ignored by
			/// EvtSystems.Add.
			/// </summary>
			public void Add(string groupName,string systemName)
			{
				if(this._systemGroups.ContainsKey(groupName))
				{
					this._systemGroups[groupName].Add(systemName);	
				}
				else
				{
					EvtSystems systems=new EvtSystems();
					systems.Add(systemName);
					this._systemGroups.Add(groupName,systems);
				}
			}
		}

		[Serializable]
		public class EvtSiteInfo
		{
			private string _siteName="";
			private string _dbPath="";
			
			private int _siteId;
			public int SiteId
			{
				get{return this._siteId;}
				set{this._siteId=value;}
			}
			public string SiteName
			{
				get{return this._siteName;}
				set{this._siteName=value;}
			}
			public string DbPath
			{
				get{return this._dbPath;}
			}

			private EvtSystemsGroups _sysGroups;
			/// <summary>
			/// GetSites replaces the whole group set through this setter.
			/// </summary>
			public EvtSystemsGroups SysGroups
			{
				get{return this._sysGroups;}
				set{this._sysGroups=value;}
			}

			/// <summary>
			/// DbPath is set only here; groups start empty.
			/// </summary>
			public EvtSiteInfo(int siteId,string siteName,string dbPath)
			{
				this._siteId=siteId;
				this._siteName=siteName;
				this._dbPath=dbPath;
				this._sysGroups=new EvtSystemsGroups();
			}
			
		}

		[Serializable]
		public class EvtSites
		{
			private Dictionary<int,EvtSiteInfo> _sites
				=new Dictionary<int,EvtSiteInfo>();

			public Dictionary<int,EvtSiteInfo> Sites
			{
				get{return _sites;}
			}

			/// <summary>
			/// The first entry for an id wins; later ones are ignored. In GetSites, a configured
			/// site with id 0 is dropped while the local site is shown.
			/// </summary>
			public void Add(int siteId,EvtSiteInfo siteInfo)
			{
				if(!this._sites.ContainsKey(siteId))
				{
					this._sites.Add(siteId,siteInfo);
				}
			}

			/// <summary>
			/// The first call for an id creates the site with an empty DbPath. Later calls keep the
			/// first site name and only add the group and system.
			/// </summary>
			public void Add(int siteId,string siteName,string group,string system)
			{
				EvtSiteInfo siteInfo=null;
				if(!this._sites.ContainsKey(siteId))
				{
					siteInfo=new EvtSiteInfo(siteId,siteName,"");
					siteInfo.SysGroups.Add(group,system);
					this._sites.Add(siteId,siteInfo);
				}
				else
				{
					siteInfo=this._sites[siteId];
					siteInfo.SysGroups.Add(group,system);
				}
			}
		}
		#region PrismSystemTreeUtil Object
		/// <summary>
		/// Summary description for PrismSystemTreeUtil.
		/// </summary>
		public class PrismSystemTreeUtil
		{
			private Dictionary<int,EvtSiteInfo> _sites
				=new Dictionary<int,EvtSiteInfo>();
			private bool _showLocal=true;
			private string _localSiteName="Local";

			public bool ShowLocal
			{
				get{return _showLocal;}
				set{_showLocal=value;}
			}

			public string LocalSiteName
			{
				get{return _localSiteName;}
				set{_localSiteName=value;}
			}
			/// <summary>
			/// Sites To Include Otherwise All Sites
			/// </summary>
			private string _siteIds="";

			/// <summary>
			/// Comma-separated ids; non-integer parts are dropped before querying, and a blank
			/// value means all sites.
			/// </summary>
			public string SiteIds
			{
				get{return _siteIds;}
				set{_siteIds=value;}
			}

			/// <summary>
			/// Replaced on every GetSites call.
			/// </summary>
			private List<EvtSiteInfo> _configuredSites
				=new List<EvtSiteInfo>();

			public PrismSystemTreeUtil()
			{}

			/// <summary>
			/// Re-reads all sites and groups on each call.
			/// </summary>
			public EvtSites GetSites()
			{
				EvtSites sites=new EvtSites();
				this._configuredSites=this.GetConfiguredSites(this._siteIds);
				
				// ADD LOCAL SITE SYSTEM AT THE TOP
				if(this._showLocal)
				{
					EvtSystemsGroups groups=this.GetSystemGroups();
					EvtSiteInfo localSite=new EvtSiteInfo(0,this._localSiteName,"");
					localSite.SysGroups=groups;
					sites.Add(localSite.SiteId,localSite);
				}

				// ADD OTHER CONFIGURED SITES
				foreach(EvtSiteInfo siteInfo in this._configuredSites)
				{
					siteInfo.SysGroups=this.GetSystemGroups(siteInfo.DbPath);
					sites.Add(siteInfo.SiteId,siteInfo);
				}

				return sites;
			}
			
			/// <summary>
			/// Returns sites whose Path_Name plus "\Common\issdbV3.mdb" exists. A row that fails,
			/// e.g. a Client_Id that doesn't parse, ends the read and keeps the sites found so far.
			/// </summary>
			private List<EvtSiteInfo> GetConfiguredSites(string siteIds)
			{
				List<EvtSiteInfo> returnSites=new List<EvtSiteInfo>();
				string sqlQuery="";
				sqlQuery="SELECT Client_Id,Client_Name,Path_Name ";
				sqlQuery+="  FROM MP_Client_Detail";
				if(siteIds.Trim()!="")
				{
					// Only integers built by sanitizeSiteIds reach the query text.
					sqlQuery+="  WHERE Client_Id IN("+this.sanitizeSiteIds(siteIds)+")";
				}
				IDataReader dr=null;
				try
				{
					dr=this.DataReader(sqlQuery);
					if(dr!=null)
					{
						int siteId=0;
						string name="", pathName="";
						while(dr.Read())
						{
							siteId=int.Parse(dr["Client_Id"].ToString());
							name=dr["Client_Name"].ToString();
							pathName=(dr["Path_Name"].ToString())+"\\Common\\issdbV3.mdb";
							if(System.IO.File.Exists(pathName))
							{
								EvtSiteInfo masterSite=new EvtSiteInfo(siteId,name,pathName);
								returnSites.Add(masterSite);
							}
						}
					}
				}
				catch(Exception ex)
				{
					string m=ex.Message;
				}
				finally
				{
					if(dr!=null)
						dr.Close();
				}
				return returnSites;
			}

			/// <summary>
			/// Keeps the parts that parse as int, e.g. " 3, x,7" gives "3,7".
			/// </summary>
			private string sanitizeSiteIds(string siteIds)
			{
				string returnValue="";
				foreach(string item in siteIds.Split(','))
				{
					int siteId;
					if(int.TryParse(item.Trim(),out siteId))
						returnValue+=(returnValue==""?"":",")+siteId;
				}
				return returnValue;
			}

			private EvtSystemsGroups GetSystemGroups()
			{
				return GetSystemGroups("");
			}
			/// <summary>
			/// A blank path reads the ODBC DSN, any other path opens that Access file. Within each
			/// group, system names are added in the query's sorted order.
			/// </summary>
			private EvtSystemsGroups GetSystemGroups(string dbPath)
			{
				string sqlQuery="";

				EvtSystemsGroups systemGroups=new EvtSystemsGroups();
				sqlQuery="SELECT Group_Name,System_Name ";
				sqlQuery+=" FROM System_Group ";
				sqlQuery+=" ORDER BY  Group_Name,System_Name ";
				
				IDataReader dr=null;
				try
				{
					dr=
						dbPath.Trim()==""
							? this.DataReader(sqlQuery) 
							: this.DataReader(sqlQuery,dbPath);
				
					if(dr!=null)
					{
						string groupName="", systemName="";
						while(dr.Read())
						{
							groupName=dr["Group_Name"].ToString();
							systemName=dr["System_Name"].ToString();
							systemGroups.Add(groupName,systemName);
						}
					}
				}
				catch(Exception ex)
				{
					string m=ex.Message;
				}
				finally
				{
					if(dr!=null)
						dr.Close();
				}
				return systemGroups;
			}

			/// <summary>
			/// Opens the file with the Jet OLE DB provider. CloseConnection lets the caller's
			/// reader Close also close the connection; on failure the connection is closed and the
			/// error rethrown.
			/// </summary>
			private IDataReader DataReader(string sqlQuery,string dbPath)
			{
				string conStr="";
				conStr = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source="+dbPath+";Persist Security Info=False";
				OleDbConnection openingCon=new OleDbConnection();
				openingCon.ConnectionString=conStr;
				try
				{
					openingCon.Open();
					System.Data.OleDb.OleDbCommand cmd=new System.Data.OleDb.OleDbCommand();
					cmd.CommandText=sqlQuery;
					cmd.Connection=openingCon;

					return cmd.ExecuteReader(CommandBehavior.CloseConnection);
				}
				catch
				{
					openingCon.Close();
					throw;
				}
			}

			/// <summary>
			/// Same pattern as the OLE DB overload, against the ODBC DSN "issdb".
			/// </summary>
			private IDataReader DataReader(string sqlQuery)
			{
				OdbcConnection openingCon=new OdbcConnection();
				openingCon.ConnectionString="DSN=issdb";
				try
				{
					openingCon.Open();
					System.Data.Odbc.OdbcCommand cmd=new System.Data.Odbc.OdbcCommand();
					cmd.CommandText=sqlQuery;
					cmd.Connection=openingCon;
					return cmd.ExecuteReader(CommandBehavior.CloseConnection);
				}
				catch
				{
					openingCon.Close();
					throw;
				}

			}
		}
		#endregion
	#endregion
}
