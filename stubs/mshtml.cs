// Stand-in for the mshtml COM interop assembly (Internet Explorer's document model), which does
// not exist under Mono: only the interfaces and members the program calls. Mono's WebBrowser has
// no engine, so nothing implements them here and the casts give null.
namespace mshtml
{
    public interface IHTMLDocument2
    {
        IHTMLSelectionObject selection { get; }
    }

    public interface IHTMLSelectionObject
    {
        object createRange();
    }

    public interface IHTMLTxtRange
    {
        string text { get; set; }
    }

    public interface IHTMLDocument3
    {
        IHTMLElement getElementById(string v);
    }

    public interface IHTMLElement
    {
        string className { get; set; }
    }
}
