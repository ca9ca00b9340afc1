// 替身引擎的文档、元素和元素集合，建立在 HtmlAgilityPack 的解析结果上。
using System;
using System.Collections;
using HtmlAgilityPack;
using Mono.WebBrowser.DOM;

namespace Mono.WebKit
{
    public abstract class Node : INode
    {
        internal readonly HtmlNode _node;

        protected Node(HtmlNode node)
        {
            _node = node;
        }

        /// <summary>
        /// Tree navigation, node editing and node type are not supported here, whereas a real DOM
        /// node gives its parent, children and siblings, so code that walks the tree fails on this
        /// stub.
        /// </summary>
        public IAttributeCollection Attributes { get { throw WebBrowser.No(); } }
        public INodeList ChildNodes { get { throw WebBrowser.No(); } }
        public INode FirstChild { get { throw WebBrowser.No(); } }
        public INode LastChild { get { throw WebBrowser.No(); } }
        public string LocalName { get { throw WebBrowser.No(); } }
        public INode Next { get { throw WebBrowser.No(); } }
        public IDocument Owner { get { throw WebBrowser.No(); } }
        public INode Parent { get { throw WebBrowser.No(); } }
        public INode Previous { get { throw WebBrowser.No(); } }
        public NodeType Type { get { throw WebBrowser.No(); } }
        public string Value { get { throw WebBrowser.No(); } set { throw WebBrowser.No(); } }
        public IntPtr AccessibleObject { get { throw WebBrowser.No(); } }
        public INode InsertBefore(INode newChild, INode refChild) { throw WebBrowser.No(); }
        public INode ReplaceChild(INode newChild, INode oldChild) { throw WebBrowser.No(); }
        public INode RemoveChild(INode child) { throw WebBrowser.No(); }
        public INode AppendChild(INode child) { throw WebBrowser.No(); }
        public void FireEvent(string eventName) { throw WebBrowser.No(); }
        /// <summary>
        /// Attaching and detaching handlers is ignored, and none of the node events below is ever
        /// raised, unlike a live browser DOM where they fire on user input.
        /// </summary>
        public void AttachEventHandler(string eventName, EventHandler handler) { }
        public void DetachEventHandler(string eventName, EventHandler handler) { }
        public void AttachEventHandler(string eventName, Delegate handler) { }
        public void DetachEventHandler(string eventName, Delegate handler) { }

        public override bool Equals(object obj)
        {
            Node _other = obj as Node;
            return _other != null && _other._node == _node;
        }

        public override int GetHashCode()
        {
            return _node.GetHashCode();
        }

        public event NodeEventHandler Click;
        public event NodeEventHandler DoubleClick;
        public event NodeEventHandler KeyDown;
        public event NodeEventHandler KeyPress;
        public event NodeEventHandler KeyUp;
        public event NodeEventHandler MouseDown;
        public event NodeEventHandler MouseEnter;
        public event NodeEventHandler MouseLeave;
        public event NodeEventHandler MouseMove;
        public event NodeEventHandler MouseOver;
        public event NodeEventHandler MouseUp;
        public event NodeEventHandler OnFocus;
        public event NodeEventHandler OnBlur;

        /// <summary>按文档顺序取得某标签的全部后代元素</summary>
        public IElementCollection GetElementsByTagName(string name)
        {
            ElementList _list = new ElementList();
            foreach (HtmlNode _child in _node.Descendants(name.ToLowerInvariant()))
            {
                _list.Add(new Element(_child, BaseUri));
            }
            return _list;
        }

        internal abstract Uri BaseUri { get; }
    }

    public class Document : Node, IDocument
    {
        private readonly string _url;

        /// <summary>
        /// The page is parsed from a string with HtmlAgilityPack and no script runs, so content a
        /// browser engine would add through script is absent.
        /// </summary>
        public Document(string url, string html) : base(Parse(html).DocumentNode)
        {
            _url = url;
        }

        private static HtmlDocument Parse(string html)
        {
            HtmlDocument _doc = new HtmlDocument();
            _doc.LoadHtml(html);
            return _doc;
        }

        /// <summary>
        /// Relative links resolve against the page address only, ignoring any base element a
        /// browser would honor.
        /// </summary>
        internal override Uri BaseUri { get { return new Uri(_url); } }

        public string Url { get { return _url; } }

        /// <summary>body 元素；页面没有时像浏览器一样给出一个空的 body</summary>
        public IElement Body
        {
            get
            {
                HtmlNode _body = _node.SelectSingleNode("//body") ?? HtmlNode.CreateNode("<body></body>");
                return new Element(_body, BaseUri);
            }
        }

        public IElement DocumentElement { get { throw WebBrowser.No(); } }

        public IElement Active { get { throw WebBrowser.No(); } }
        public string ActiveLinkColor { get { throw WebBrowser.No(); } set { throw WebBrowser.No(); } }
        public IElementCollection Anchors { get { throw WebBrowser.No(); } }
        public IElementCollection Applets { get { throw WebBrowser.No(); } }
        public string Background { get { throw WebBrowser.No(); } set { throw WebBrowser.No(); } }
        public string BackColor { get { throw WebBrowser.No(); } set { throw WebBrowser.No(); } }
        public string Charset { get { throw WebBrowser.No(); } set { throw WebBrowser.No(); } }
        public string Cookie { get { throw WebBrowser.No(); } set { throw WebBrowser.No(); } }
        public IDocumentType DocType { get { throw WebBrowser.No(); } }
        public string Domain { get { throw WebBrowser.No(); } }
        public string ForeColor { get { throw WebBrowser.No(); } set { throw WebBrowser.No(); } }
        public IElementCollection Forms { get { throw WebBrowser.No(); } }
        public IElementCollection Images { get { throw WebBrowser.No(); } }
        public IDOMImplementation Implementation { get { throw WebBrowser.No(); } }
        public string LinkColor { get { throw WebBrowser.No(); } set { throw WebBrowser.No(); } }
        public IElementCollection Links { get { throw WebBrowser.No(); } }
        public IStylesheetList Stylesheets { get { throw WebBrowser.No(); } }
        public string Title { get { throw WebBrowser.No(); } set { throw WebBrowser.No(); } }
        public string VisitedLinkColor { get { throw WebBrowser.No(); } set { throw WebBrowser.No(); } }
        public IWindow Window { get { throw WebBrowser.No(); } }
        public IAttribute CreateAttribute(string name) { throw WebBrowser.No(); }
        public IElement CreateElement(string tagName) { throw WebBrowser.No(); }
        public IElement GetElementById(string id) { throw WebBrowser.No(); }
        public IElement GetElement(int x, int y) { throw WebBrowser.No(); }
        public void Write(string text) { throw WebBrowser.No(); }
        public string InvokeScript(string script) { throw WebBrowser.No(); }
        public event EventHandler LoadStopped;
    }

    public class Element : Node, IElement
    {
        private readonly Uri _baseUri;

        public Element(HtmlNode node, Uri baseUri) : base(node)
        {
            _baseUri = baseUri;
        }

        internal override Uri BaseUri { get { return _baseUri; } }

        public string InnerText
        {
            get { return HtmlEntity.DeEntitize(_node.InnerText); }
            // The setters of InnerText, InnerHTML and OuterHTML are refused here, whereas a real
            // DOM element accepts new content.
            set { throw WebBrowser.No(); }
        }

        public string InnerHTML
        {
            get { return _node.InnerHtml; }
            set { throw WebBrowser.No(); }
        }

        public string OuterHTML
        {
            get { return _node.OuterHtml; }
            set { throw WebBrowser.No(); }
        }

        public string TagName { get { throw WebBrowser.No(); } }

        /// <summary>属性值；href 与 src 像 IE 一样给出绝对地址，没有的属性给出空串</summary>
        public string GetAttribute(string name)
        {
            string _value = HtmlEntity.DeEntitize(_node.GetAttributeValue(name, ""));
            string _lower = name.ToLowerInvariant();
            if ((_lower == "href" || _lower == "src") && _value != "")
            {
                return new Uri(_baseUri, _value).AbsoluteUri;
            }
            return _value;
        }

        public bool HasAttribute(string name) { throw WebBrowser.No(); }

        public IElementCollection All { get { throw WebBrowser.No(); } }
        public IElementCollection Children { get { throw WebBrowser.No(); } }
        public int ClientWidth { get { throw WebBrowser.No(); } }
        public int ClientHeight { get { throw WebBrowser.No(); } }
        public int ScrollHeight { get { throw WebBrowser.No(); } }
        public int ScrollWidth { get { throw WebBrowser.No(); } }
        public int ScrollLeft { get { throw WebBrowser.No(); } set { throw WebBrowser.No(); } }
        public int ScrollTop { get { throw WebBrowser.No(); } set { throw WebBrowser.No(); } }
        public int OffsetHeight { get { throw WebBrowser.No(); } }
        public int OffsetWidth { get { throw WebBrowser.No(); } }
        public int OffsetLeft { get { throw WebBrowser.No(); } }
        public int OffsetTop { get { throw WebBrowser.No(); } }
        public IElement OffsetParent { get { throw WebBrowser.No(); } }
        public string OuterText { get { throw WebBrowser.No(); } set { throw WebBrowser.No(); } }
        public string Style { get { throw WebBrowser.No(); } set { throw WebBrowser.No(); } }
        public int TabIndex { get { throw WebBrowser.No(); } set { throw WebBrowser.No(); } }
        public bool Disabled { get { throw WebBrowser.No(); } set { throw WebBrowser.No(); } }
        public System.IO.Stream ContentStream { get { throw WebBrowser.No(); } }
        public IElement AppendChild(IElement child) { throw WebBrowser.No(); }
        public void Blur() { throw WebBrowser.No(); }
        public void Focus() { throw WebBrowser.No(); }
        public void ScrollIntoView(bool alignWithTop) { throw WebBrowser.No(); }
        public void SetAttribute(string name, string value) { throw WebBrowser.No(); }
    }

    /// <summary>元素集合：ArrayList 加上 IElementCollection 的索引器</summary>
    public class ElementList : ArrayList, IElementCollection
    {
        IElement IElementCollection.this[int index]
        {
            get { return (IElement)this[index]; }
            set { this[index] = value; }
        }

        INode INodeList.this[int index]
        {
            get { return (INode)this[index]; }
            set { this[index] = value; }
        }
    }
}
