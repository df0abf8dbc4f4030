/*
 * Shows the strings of an assigned CheckedListBox as a clickable tag cloud inside a hosted
 * WebBrowser and reports user actions back through events. A caller sets ListBox and Type, then
 * calls GetTagCloud, which picks an HTML builder by Type, writes the page into the browser
 * document and wires a click handler to each tag element. If the document is not available yet,
 * the build is deferred to DocumentCompleted and rerun from there. Clicking a tag hides the
 * control and raises TagClicked; the Back and Refine Option buttons raise Closed and
 * RefineOptionClicked.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text.RegularExpressions;

using Prism.Common;
using Prism.FrameWork.DAL;
using Prism.FrameWork.DAL.TagCloud;
using Prism.Win.Controls;

namespace Prism.EventLogSearch
{
    /// <summary>
    /// Handles view of TagCloud
    /// </summary>
    public partial class TagCloudForm : System.Windows.Forms.UserControl
    {
        #region delegate

        /// <summary>
        /// delegate that refer to the method that response to event
        /// </summary>
        /// <param name="TagValue">tag clicked by user</param>
        public delegate void TagClick(string TagValue, TagCloudType Type);

        /// <summary>
        /// delegate for event that raised when close button on tag cloud control is clicked by user
        /// </summary>
        public delegate void Close();

        /// <summary>
        /// delegate for event that refine option button clicked by user
        /// </summary>
        public delegate void RefineOption();

        #endregion

        #region Events
        /// <summary>
        /// Raised with the clicked element's inner text and the Type current at click time, after
        /// the control has already hidden itself.
        /// </summary>
        public event TagClick TagClicked;
        public event Close Closed;
        public event RefineOption RefineOptionClicked;
        #endregion

        #region Private Variables


        /// <summary>
        /// reference document of webbrowser to work on HTML tag cloud
        /// </summary>
        private HtmlDocument doc = null;

        /// <summary>
        /// close button text
        /// </summary>
        private string closeButtonText = "&Cancel";
        /// <summary>
        /// Source of the tags; it must be assigned before GetTagCloud, which throws otherwise. Each
        /// item is cast to string by the builders, so items are expected to be strings.
        /// </summary>
        private System.Windows.Forms.CheckedListBox _listBox = null;
        private static TagCloudForm _singleton;
        /// <summary>
        /// Holds the wrappers of the tags currently shown, keeping them and their click handlers
        /// referenced; it is emptied on each successful rebuild.
        /// </summary>
        private List<ExtendedHTMLElement> lstTagsElement = new List<ExtendedHTMLElement>();
        /// <summary>
        /// Chooses the HTML builder in GetTagHTML and is passed along with every TagClicked;
        /// EventID unless set.
        /// </summary>
        private TagCloudType _type = TagCloudType.EventID;
        #endregion

        #region Public Properties
        /// <summary>
        /// get/set Close button text
        /// </summary>
        public string CloseButtonText
        {
            // Write-only; updates both the stored text and the button immediately.
            set
            {
                closeButtonText = value;
                btnClose.Text = value;
            }

        }
        public bool RefineOptionButtonVisible
        {
            set
            {
                btnRefineOption.Visible = value;
            }
        }
        public TagCloudType Type
        {
            get { return _type; }
            set { _type = value; }
        }

        public CheckedListBox ListBox
        {
            get { return _listBox; }
            set { _listBox = value; }
        }
        #endregion

        public TagCloudForm()
        {
            InitializeComponent();
            // Read straight after InitializeComponent, before any page has loaded, so it may be
            // null; GetTagCloud covers that case.
            doc = webEventTable.Document;

            // Applies the default "&Cancel", replacing the designer's "&Back" label.
            btnClose.Text = closeButtonText;
        }

        public void GetTagCloud()
        {
            if (_listBox == null)
            {
                throw new Exception("ListBox not Assigned");
            }
            string strHTML = GetTagHTML();
            // An empty result means Type matched no builder or the builder threw; the browser is
            // then left as it was and the earlier tag elements stay wired.
            if (strHTML != String.Empty)
            {
                if (doc == null)
                {
                    // The document is written only after this navigation; while it is still null
                    // right after the call, the cloud is built again once the page has loaded.
                    webEventTable.Navigate("about:blank");
                    doc = webEventTable.Document;
                    if (doc == null)
                    {
                        // Removing before adding keeps exactly one subscription even if
                        // GetTagCloud is called again while the page is still loading.
                        webEventTable.DocumentCompleted -= webEventTable_DocumentCompleted;
                        webEventTable.DocumentCompleted += webEventTable_DocumentCompleted;
                        return;
                    }
                }

                if (doc != null)
                {
                    if (doc.Body != null)
                    {
                        // Clears the previous cloud before the new page is written into the same
                        // document.
                        doc.Body.InnerHtml = String.Empty;
                    }
                    string pageHTML = @"<HTML><BODY><div style=""font-family: Verdana, Arial, Helvetica, sans-serif;"">";
                    pageHTML += strHTML;
                    pageHTML += "</div></BODY></HTML>";
                    doc.Write(pageHTML);
                }

                if (doc != null)
                {
                    // Wires one element per list item by id, tag1 through tagN counting from 1,
                    // looked up in the document just written; the previous cloud's are released.
                    lstTagsElement.Clear();
                    for (int i = 1; i <= _listBox.Items.Count; i++)
                    {
                        string strID = "tag" + i.ToString();
                        ExtendedHTMLElement htmlTag = new ExtendedHTMLElement(strID, doc);
                        if (htmlTag != null)
                        {
                            htmlTag.Click += new ExtendedHTMLElement.Clicked(element_Click);
                            lstTagsElement.Add(htmlTag);
                        }
                    }
                }
            }
        }

        private void webEventTable_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            // Unsubscribes first so that later navigations do not trigger further rebuilds; the
            // rerun then uses the freshly loaded document.
            webEventTable.DocumentCompleted -= webEventTable_DocumentCompleted;
            doc = webEventTable.Document;
            if (doc != null)
                GetTagCloud();
        }

        private void element_Click(object sender, EventArgs e)
        {
            ExtendedHTMLElement element = (ExtendedHTMLElement)sender;
            // The control hides itself before listeners run, so a handler can show it again.
            this.Visible = false;
            string strValue = element.InnerText;
            if (this.TagClicked != null)
            {
                this.TagClicked(strValue, _type) ;
            }
        }

        private string GetTagHTML()
        {
            // LogType and EventType go through the enum lookup path; the six other listed types
            // use the generic builder; any other value yields an empty string and nothing is
            // drawn.
            switch (_type)
            {
                case TagCloudType.LogType: return GetLogTypeTagCloudHTML();
                case TagCloudType.EventType: return GetEventTypeTagCloudHTML();
                case TagCloudType.Category:
                case TagCloudType.EventID:
                case TagCloudType.Source:
                case TagCloudType.Domain:
                case TagCloudType.System:
                case TagCloudType.UserName: return GetTagCloudHTML();
                default: return String.Empty;
            }
        }

        private string GetLogTypeTagCloudHTML()
        {
            return GetLogEventTypeTagCloudHTML(true);
        }

        private string GetEventTypeTagCloudHTML()
        {
            return GetLogEventTypeTagCloudHTML(false);
        }

        /// <summary>
        /// Each item loses its count through RefineUtils.RemoveCount, and the name is looked up
        /// with selector 1 for log types or 2 for event types. Items whose code does not parse as
        /// an integer, or parses negative, are skipped. Each kept tag uses the code as key, the
        /// name as label and the item's count as weight. An exception from TagsCollection becomes
        /// an empty string.
        /// </summary>
        private string GetLogEventTypeTagCloudHTML(Boolean IsLogType)
        {
            TagCloud tcloud = new TagCloud(AppId.EventLogSearch);
            SortedList<String, Int32> sortedList = new SortedList<String, Int32>();
            String tagName;
            String key;
            int logTypeCode;
            foreach (String strClListItem in _listBox.Items)
            {
                tagName = RefineUtils.RemoveCount(strClListItem);
                // Reset for each item so a failed parse cannot carry over the previous item's
                // code.
                logTypeCode = -1;
                key = string.Empty;
                if (IsLogType)
                {
                    key=PmsLogEnumLookup.GetExactTypeCode(tagName, 1);
                }
                else
                {
                    key=PmsLogEnumLookup.GetExactTypeCode(tagName, 2);
                }
                if (Int32.TryParse(key, out logTypeCode))
                {
                    if (logTypeCode >= 0)
                    {
                        
                        tcloud.Add(logTypeCode.ToString(), tagName, getEventCount(strClListItem));
                    }
                }                
            }
            try
            {
                return tcloud.TagsCollection();
            }
            catch
            {
                return String.Empty;
            }
        }

        private int getEventCount(string key)
        {
            // Takes the first parenthesised run of digits and commas and removes the brackets and
            // commas: "Application (1,234)" matches "(1,234)", becomes "1234" and returns 1234. An
            // item with no such group gives an empty string, which Convert.ToInt32 rejects with a
            // FormatException that is not caught here.
            return  Convert.ToInt32(Regex.Match(key, @"\(\d+[,\d+]*\)").Value.Replace("(", "").Replace(")", "").Replace(",", ""));
        }

        /// <summary>
        /// Passes the raw item strings, counts included, to PopulateCloud as an enumerator; any
        /// exception it throws becomes an empty string.
        /// </summary>
        private string GetTagCloudHTML()
        {
            List<String> setOfTags = new List<string>();
            // The items are copied into an array so they can be cast to string in one pass.
            object[] listItems = new object[_listBox.Items.Count];
            _listBox.Items.CopyTo(listItems, 0);
            string[] Items = Array.ConvertAll(listItems, x => (string)x);
            setOfTags.AddRange(Items);
            TagCloud tagCloud = new TagCloud(AppId.EventLogSearch);
            try
            {
                string strHTML = tagCloud.PopulateCloud(setOfTags.GetEnumerator());
                return strHTML;
            }
            catch
            {
                return String.Empty;
            }
        }

        /// <summary>
        /// Unlike a tag click, the control is not hidden here; hiding is left to the Closed
        /// handler.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            if (this.Closed != null)
            {
                this.Closed();
            }
        }

        protected override void OnMove(EventArgs e)
        {
            base.OnMove(e);
        }



        /// <summary>
        /// Raises RefineOptionClicked only when it has subscribers; the control's state is left
        /// unchanged.
        /// </summary>
        private void btnRefineOption_Click(object sender, EventArgs e)
        {
            if (this.RefineOptionClicked != null)
            {
                this.RefineOptionClicked();
            }
        }

    }
}
