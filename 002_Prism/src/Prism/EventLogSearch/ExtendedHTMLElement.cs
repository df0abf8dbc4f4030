/*
 * Wraps an HtmlElement found by id in a hosted HTML document so form code can treat it like a
 * control. Text, HTML, style, id and enabled state are read and written straight through to the
 * element. The constructor subscribes to the element's click and key events, and these handlers
 * re-raise them from the wrapper with the wrapper as sender. A static helper builds anchor markup.
 */
using System;
using System.Windows.Forms;

namespace Prism.EventLogSearch
{
    class ExtendedHTMLElement
    {
        /// <summary>
        /// Null when the id was not found; every member except the Visible getter then dereferences
        /// it, so the id must name an existing element.
        /// </summary>
        private HtmlElement _htmlElement = null;
        /// <summary>
        /// Records only the last value given to Visible, not the element's real display state, so
        /// it reads false until Visible is first set.
        /// </summary>
        private bool _visible = false;
        private string _text = null;

        public string SelectedText
        {
            get
            {
                // The DOM selection bounds of the text box cut the selected part out of its value.
                int start, end;
                if (!int.TryParse(_htmlElement.GetAttribute("selectionStart"), out start) || !int.TryParse(_htmlElement.GetAttribute("selectionEnd"), out end))
                    return string.Empty;
                // For example, value "abcdef" with selectionStart 1 and selectionEnd 4 returns
                // "bcd".
                return _htmlElement.GetAttribute("value").Substring(start, end - start);
            }
        }

        public string Text
        {
            get
            {
                // Each read refreshes the cached copy from the element's current value.
                _text = _htmlElement.GetAttribute("value");
                return _text;
            }
            set
            {
                _text = value;
                _htmlElement.SetAttribute("value", value);
            }
        }

        public string InnerHtml
        {
            get
            {
                return _htmlElement.InnerHtml;
            }
            set
            {
                _htmlElement.InnerHtml = value;
            }
        }

        public string InnerText
        {
            get
            {
                return _htmlElement.InnerText;
            }
            set
            {
                _htmlElement.InnerText = value;
            }
        }

        public string OuterHtml
        {
            get
            {
                return _htmlElement.OuterHtml;
            }
            set
            {
                _htmlElement.OuterHtml = value;
            }
        }

        public bool Visible
        {
            get
            {
                return _visible;
            }
            set
            {
                _visible = value;
                if (!value)
                {
                    // Replaces the whole inline style, so any other rules set through Style are
                    // lost.
                    _htmlElement.Style = "Display:none";
                }
                else
                {
                    _htmlElement.Style = "Display:inline";
                }
            }
        }

        public string Style
        {
            get
            {
                return _htmlElement.Style;
            }
            set
            {
                _htmlElement.Style = value;
            }
        }

        public string Id
        {
            get
            {
                return _htmlElement.Id;
            }
            set
            {
                _htmlElement.Id = value;
            }
        }

        public bool Enabled
        {
            get
            {
                return _htmlElement.Enabled;
            }
            set
            {
                _htmlElement.Enabled = value;
            }
        }

        /// <summary>
        /// These delegates and events mirror the element's events; subscribers receive the wrapper,
        /// not the HtmlElement, as sender.
        /// </summary>
        public delegate void Clicked(object sender, EventArgs e);
        public event Clicked Click;
        public delegate void KeyPressed(object sender, KeyEventArgs e);
        public event KeyPressed KeyPress;
        public delegate void KeyUped(object sender, HtmlElementEventArgs e);
        public event KeyUped KeyUp;
        public delegate void KeyDowned(object sender,HtmlElementEventArgs e);
        public event KeyDowned KeyDown;

        public ExtendedHTMLElement(string ElementId, HtmlDocument Document)
        {
            _htmlElement = Document.GetElementById(ElementId);

            // Handlers are attached only when the element exists, so a missing element never
            // raises any of the wrapper's events.
            if (_htmlElement != null)
            {
                _htmlElement.Click += new HtmlElementEventHandler(_htmlElement_Click);
                _htmlElement.KeyPress += new HtmlElementEventHandler(_htmlElement_KeyPress);
                _htmlElement.KeyUp += new HtmlElementEventHandler(_htmlElement_KeyUp);
                _htmlElement.KeyDown += new HtmlElementEventHandler(_htmlElement_KeyDown);
            }
        }

        void _htmlElement_KeyDown(object sender, HtmlElementEventArgs e)
        {
            if (KeyDown != null)
            {
                KeyDown(this, e);
            }
        }

        void _htmlElement_KeyUp(object sender, HtmlElementEventArgs e)
        {
            if (KeyUp != null)
            {
                KeyUp(this, e);
            }
        }

        void _htmlElement_KeyPress(object sender, HtmlElementEventArgs args)
        {
            if (KeyPress != null)
            {
                // The pressed character code is cast straight to Keys, so code 13 becomes
                // Keys.Enter.
                KeyEventArgs e = new KeyEventArgs((Keys)args.KeyPressedCode);
                KeyPress(this, e);
            }
        }

        void _htmlElement_Click(object sender, HtmlElementEventArgs args)
        {
            if (Click != null)
            {
                // HtmlElementEventArgs derives from EventArgs, so the original arguments are
                // passed on unchanged.
                EventArgs e = args;
                Click(this, e);
            }
        }

        public void Focus()
        {
            _htmlElement.Focus();
        }

        public void RemoveFocus()
        {
            _htmlElement.RemoveFocus();
        }

        /// <summary>
        /// Builds anchor markup with the link in double quotes (char 34) and both values inserted
        /// verbatim; ("Log", "#x") gives &lt;a href="#x"&gt;Log&lt;/a&gt;.
        /// </summary>
        public static string GetHERFLink(string Value, string LinkTo)
        {
            string returnVal = "<a href=";

            returnVal = returnVal + Convert.ToChar(34) + LinkTo + Convert.ToChar(34) + ">";

            returnVal = returnVal + Value;

            returnVal = returnVal + "</a>";
            return returnVal;
        }

        public void SetAttribute(string attributeName, string value)
        {
            _htmlElement.SetAttribute(attributeName, value);
        }
    }
}
