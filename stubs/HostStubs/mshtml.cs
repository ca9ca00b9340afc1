// 替身：Internet Explorer 的 DOM 类型 (mshtml)。只有类型，Mono 从不交出这些对象。
namespace mshtml
{
    public interface IHTMLElement
    {
        string innerHTML { get; set; }
    }

    /// <summary>
    /// Only two of the real interface's many members exist here.
    /// </summary>
    public interface IHTMLDocument2
    {
        string url { get; set; }
        IHTMLElement activeElement { get; }
    }

    public interface IHTMLWindow2
    {
        IHTMLDocument2 document { get; }
    }

    public interface FramesCollection
    {
        int length { get; }
        object item(ref object pvarIndex);
    }

    public abstract class HTMLDocumentClass
    {
        public abstract FramesCollection frames { get; }
    }
}
