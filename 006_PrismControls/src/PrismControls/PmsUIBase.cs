/*
 * Defines tree-type codes and an abstract base that owns one PmsDbUtil, built from a DSN name or
 * from a database and server name, through which subclasses run queries until Dispose releases it.
 */
using System;
using System.Data;

public enum EVT_TREE_TYPES
{
    CATAGORY_TREE = 1,
    DOMAIN_TREE = 2,
    REPORTS_TREE = 3,
}

namespace PrismControls
{
    public abstract class PmsUIBase : IDisposable
	{	
        private PmsDbUtil dbUtil;

        public PmsUIBase(string dsnName)
        {
            dbUtil = new PmsDbUtil(dsnName);
        }

        public PmsUIBase(string dataBase, string serverName)
        {
            dbUtil = new PmsDbUtil(dataBase, serverName);
        }

        protected IDataReader getDataReader(string sqlQuery)
        {
            IDataReader dataReader = null;
            // On failure the helper is disposed and the original exception is rethrown with its
            // stack intact.
            try
            {
                dataReader = dbUtil.GetDataReader(sqlQuery);
            }
            catch
            {
                dbUtil.Dispose();
                throw;
            }
            return dataReader;
        }

        protected int getCount(string tableName)
        {
            return dbUtil.GetCount(tableName);
        }
        /// <summary>
        /// Runs the query through ExecuteScalar exactly as executeScalar does.
        /// </summary>
        protected int getRecordCount(string sqlQuery)
        {
            return dbUtil.ExecuteScalar(sqlQuery);
        }
        protected int executeScalar(string sqlQuery)
        {
            return dbUtil.ExecuteScalar(sqlQuery);
        }

        public void Dispose()
        {
            dbUtil.Dispose();
        }
	}
}
