using System.Windows.Forms;

namespace Prism.EventLogSearch
{
    partial class TagCloudForm
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.webEventTable = new System.Windows.Forms.WebBrowser();
            this.btnClose = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnRefineOption = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // webEventTable
            // 
            this.webEventTable.AllowNavigation = false;
            this.webEventTable.AllowWebBrowserDrop = false;
            this.webEventTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webEventTable.IsWebBrowserContextMenuEnabled = false;
            this.webEventTable.Location = new System.Drawing.Point(0, 0);
            this.webEventTable.MinimumSize = new System.Drawing.Size(20, 20);
            this.webEventTable.Name = "webEventTable";
            this.webEventTable.Size = new System.Drawing.Size(955, 366);
            this.webEventTable.TabIndex = 2;
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.Location = new System.Drawing.Point(864, 388);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 3;
            this.btnClose.Text = "&Back";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.webEventTable);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(957, 368);
            this.panel1.TabIndex = 2;
            // 
            // btnRefineOption
            // 
            this.btnRefineOption.Location = new System.Drawing.Point(754, 388);
            this.btnRefineOption.Name = "btnRefineOption";
            this.btnRefineOption.Size = new System.Drawing.Size(89, 23);
            this.btnRefineOption.TabIndex = 4;
            this.btnRefineOption.Text = "Refine Option";
            this.btnRefineOption.UseVisualStyleBackColor = true;
            this.btnRefineOption.Click += new System.EventHandler(this.btnRefineOption_Click);
            // 
            // TagCloudForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.btnRefineOption);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.panel1);
            this.DoubleBuffered = true;
            this.Name = "TagCloudForm";
            this.Size = new System.Drawing.Size(957, 442);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.WebBrowser webEventTable;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Panel panel1;
        private Button btnRefineOption;
    }
}
