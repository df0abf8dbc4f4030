using System;
using System.Data;
using System.Data.Odbc;
using System.Data.OleDb;

namespace PrismControls
{
	/// <summary>
	/// Wraps one ODBC or OLE DB connection behind IDbConnection. The constructor that is called
	/// sets dsnLess, and dsnLess then picks the connection and command types for every query
	/// method.
	/// </summary>
	internal class PmsDbUtil:IDisposable
	{
		private bool disposed=false;
		private bool dsnLess=false;
		/// <summary>
		/// Holds the connection most recently opened by openConnection. Each call replaces it, and
		/// Dispose closes only this last one.
		/// </summary>
		private IDbConnection  cnn;
		private string dataBase="";
		private string serverName="";
		private string dsnName="";		
		private string conString="";


		public PmsDbUtil(string dsnName)
		{
			dsnLess=false;
			this.dsnName=dsnName;
			conString="DSN="+this.dsnName;
		}
		public PmsDbUtil(string dataBase,string serverName)
		{
			dsnLess=true;
			this.dataBase=dataBase;
			this.serverName=serverName;		
			// The Jet provider opens the database file named by dataBase, and serverName does not
			// appear in this string.
			conString="Provider=Microsoft.Jet.OLEDB.4.0;Data Source="+dataBase+ ";Persist Security Info=False";
		}

		//Convert String data to Integer
		private int ToInteger(string data)
		{
			// Any text that Int32.Parse rejects, such as "12a", leaves the result at 0.
			int intVal=0;
			try
			{					
				intVal=Int32.Parse(data);
			}
			catch{}//Do nothing			
			return intVal;
		}
		//Private method to return DbCommand object
		private IDbCommand getCommand()
		{
			IDbCommand dbCmd=null;			
			// This must match the branch in openConnection so that the command and the connection
			// come from the same provider.
			if(dsnLess==false)
			{
				dbCmd=new OdbcCommand();
			}
			else{
				dbCmd = new OleDbCommand();
			}
			return dbCmd;
		}

		//Private method to return DbConnection object
		private IDbConnection openConnection()
		{
			// A new connection is built and opened on every call and kept in cnn before it is
			// returned.
			if(dsnLess==false)
			{
				cnn=new OdbcConnection();
				cnn.ConnectionString=conString;			
			}
			else
			{
				cnn=new OleDbConnection();
				cnn.ConnectionString=conString;
			}
			try
			{	
				cnn.Open();
			}
			catch(Exception e)
			{
				throw(e);
			}
			return cnn;
		}

		public IDataReader GetDataReader(string SqlQuery)
		{
			try
			{
				IDataReader dataReader;
				IDbConnection cnn=openConnection();
				IDbCommand dbCmd=getCommand();
				dbCmd.CommandText=SqlQuery;
				dbCmd.Connection=cnn;			
				// CloseConnection ties the connection to the reader, so the caller must close the
				// reader to close the connection.
				dataReader=dbCmd.ExecuteReader(System.Data.CommandBehavior.CloseConnection);				
				return dataReader;

			}
			catch(Exception e)
			{
				// openConnection keeps the connection it opened in the cnn field.
				if(cnn!=null)
					cnn.Close();
				throw(e);
			}
		}
		public int GetCount(string tableName)
		{
			int recordCount=0;
			string sqlQuery="SELECT COUNT(*) AS REC_COUNT FROM "+tableName;
			try
			{
				cnn=openConnection();
				IDbCommand dbCmd=getCommand();
				dbCmd.CommandText=sqlQuery;
				dbCmd.Connection=cnn;
				// COUNT(*) returns a number, and ToString followed by ToInteger turns it into an
				// int, so 42 becomes "42" and then 42.
				string strCount=dbCmd.ExecuteScalar().ToString();
				recordCount=ToInteger(strCount);
			}
			catch(Exception e )
			{
				throw(e);
			}
			finally
			{
				cnn.Close();							
			}
			return recordCount;			
		}
		
		public string ExecuteScalar(string sqlQuery,bool anyValue)
		{
			// The connection opens before the try, so a failure to open skips the finally block.
			cnn=openConnection();			
			string result;
			IDbCommand dbCmd=getCommand();
				dbCmd.CommandText=sqlQuery;
				dbCmd.Connection=cnn;
			try
			{
				object resultObj=dbCmd.ExecuteScalar();				
				// A query that returns no rows yields null, which becomes an empty string. The
				// bool argument only selects this string overload.
				if(resultObj==null){result="";}
				else{result=resultObj.ToString();}
			}
			catch(Exception e )
			{
				throw(e);
			}
			finally
			{
				cnn.Close();							
			}
			return result;	
		}
		public int ExecuteScalar(string sqlQuery)
		{
			int result=0;
			cnn=openConnection();			
			IDbCommand dbCmd=getCommand();
			dbCmd.CommandText=sqlQuery;
			dbCmd.Connection=cnn;
			try
			{
				string resultString=Convert.ToString(dbCmd.ExecuteScalar());
				// No row or a DBNull result becomes an empty string and maps to 0; non-numeric text
				// such as "abc" makes Convert.ToInt32 throw.
				if(resultString.Trim()!="") 
				{
					result=Convert.ToInt32(resultString);
				}
				else
				{
					result=0;//No valid string to convert to Integer
				}
			}
			catch(Exception e )
			{
				
				throw(e);
			}
			finally
			{
				cnn.Close();							
			}
			return result;	
		}
		#region IDisposable
		public void Dispose()
		{
			Dispose(true);
			// Managed cleanup has already run, so the finalizer is not needed.
			GC.SuppressFinalize(this);
		}

		private void Dispose(bool disposing)
		{
			if(!this.disposed)
			{
				if(disposing)
				{
					// Only an open connection is closed and disposed. The finalizer path, where
					// disposing is false, touches no managed objects.
					if (cnn!=null && cnn.State==ConnectionState.Open)
					{
						cnn.Close();
						cnn.Dispose();
					}
				}				
			}
			disposed=true;
		}
		#endregion
		//Destructor
		~PmsDbUtil()
		{
			Dispose(false);
		}
	}
}
