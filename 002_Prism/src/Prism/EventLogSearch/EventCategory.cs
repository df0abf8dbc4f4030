/*
 * Loads the distinct event category names from the Category_Group table once, at construction,
 * through the AccessDb query helper using the Issdb DSN. It exposes them as a list whose first
 * entry is the placeholder "None"; Dispose only empties that list.
 */
using System;
using System.Collections.Generic;
using Prism.Common;
using System.Data;
using Prism.Common.DatabaseLibrary;


namespace Prism.EventLogSearch
{
    public class EventCategory : IDisposable
    {
        private List<string> _lstCategory = new List<string>();
        /// <summary>
        /// Returns the live list, so changes a caller makes show up in this object too.
        /// </summary>
        public List<string> CategoryList
        {
            get
            {
                return _lstCategory;
            }
        }


        /// <summary>
        /// Constructor for Category class
        /// </summary>
        public EventCategory()
        {
            InitialiseCategoryList();
        }

        /// <summary>
        ///InitialiseCategoryList Fill the list with Category name from Issdb
        /// </summary>
        private void InitialiseCategoryList()
        {
            string EtExePath = ApplicationSettings.EtPath;
            int LastIndex = EtExePath.LastIndexOf('\\');
            EtExePath = EtExePath.Substring(0, LastIndex);
            EtExePath = EtExePath + "\\Common\\issdbv3.mdb";


            // Added before the query results, so "None" stays at index 0 ahead of the sorted
            // names.
            _lstCategory.Add("None");
            // DISTINCT and ORDER BY yield each category name once, in alphabetical order.
            string SQuery="SELECT DISTINCT\r\nCategory_Name \r\nFROM Category_Group order by Category_Name";

            DataTable Dt = Database.GetDataTable(new DatabaseParams
            {
                DatabaseType = DatabaseType.AccessDb,
                DSN = "Issdb",
                SqlQry = SQuery
            });

            
            
            foreach (DataRow DR in Dt.Rows)
            {
                _lstCategory.Add(DR["Category_Name"].ToString());
            }
        }

        public void Dispose()
        {
            _lstCategory.Clear();
        }
    }
}
