/*
 * Presents the refine form modally through its own parameterless ShowDialog, which returns a list
 * of strings instead of a DialogResult. Callers set DatabasePath, TableName and, optionally,
 * TagName first. On OK the list holds the search query followed by the refine string, and FromDate
 * and ToDate take the form's dates; otherwise the list is empty.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Prism.EventLogSearch
{
    public class RefineDialog : CommonDialog
    {
        private System.ComponentModel.IContainer components;

        private string refineString = string.Empty;
        private string _tableName = string.Empty;
        private string _databasePath = string.Empty;
        private string _fromDate = string.Empty;
        private string _tagName = string.Empty;
        private string _toDate = string.Empty;

        public string TagName
        {
            get { return _tagName; }
            set { _tagName = value; }
        }

        public string FromDate
        {
            get { return _fromDate; }
        }

        public string ToDate
        {
            get { return _toDate; }
        }

        public string DatabasePath
        {
            get { return _databasePath; }
            set { _databasePath = value; }
        }
        public string TableName
        {
            get { return _tableName; }
            set { _tableName = value; }
        }

        public RefineDialog()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Nothing to reset; the settings persist across shows.
        /// </summary>
        public override void Reset()
        {
        }
        /// <summary>
        /// Shows no UI and reports success, so the inherited CommonDialog.ShowDialog returns OK
        /// without opening the refine form.
        /// </summary>
        protected override bool RunDialog(IntPtr hwndOwner)
        {
            return true;
        }
        public List<string> ShowDialog()
        {
            List<string> returnValues = new List<string>();
            frmRefine refineForm = null;
            // Only an exact empty string selects the constructor without a tag; a null TagName
            // goes to the tagged constructor.
            if (_tagName == string.Empty)
            {
                refineForm = new frmRefine(_databasePath, TableName );
            }
            else
            {
                refineForm = new frmRefine(this._tagName, _databasePath, TableName);
            }

            DialogResult returnResult = refineForm.ShowDialog();

            if (returnResult == DialogResult.OK)
            {
                refineString = refineForm.SearchQuery;
                returnValues.Add(refineString);
                returnValues.Add(refineForm.RefineString);
                // The dates are updated only on OK, so after a cancel they still hold the previous
                // accepted values.
                _fromDate = refineForm.FromDate;
                _toDate = refineForm.ToDate;
            }
            else
            {
                refineString = "";
            }
            // A form shown with ShowDialog is not disposed by closing it.
            refineForm.Dispose();

            return returnValues;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
