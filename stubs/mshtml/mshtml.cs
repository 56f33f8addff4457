// Stand-in for Microsoft's mshtml interop assembly, which no registry here serves. It declares
// only the members that ChatPanel calls, as IDispatch interfaces of the IE engine (their calls
// are bound by name), so that on Windows the casts reach the engine behind WebBrowser. Mono has
// no such engine, so there they are never reached.
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace mshtml
{
    [ComImport, Guid("332C4425-26CB-11D0-B483-00C04FD90119"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IHTMLDocument2
    {
        IHTMLSelectionObject selection { get; }
        IHTMLStyleSheetsCollection styleSheets { get; }
        IHTMLStyleSheet createStyleSheet(string bstrHref, int lIndex);
    }

    [ComImport, Guid("3050F485-98B5-11CF-BB82-00AA00BDCE0B"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IHTMLDocument3
    {
        IHTMLElementCollection getElementsByTagName(string v);
    }

    [ComImport, Guid("25336920-03F9-11CF-8FD0-00AA00686F13"), ClassInterface(ClassInterfaceType.None)]
    public class HTMLDocumentClass : IHTMLDocument3
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern IHTMLElementCollection getElementsByTagName(string v);
    }

    [ComImport, Guid("3050F21F-98B5-11CF-BB82-00AA00BDCE0B"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IHTMLElementCollection : IEnumerable
    {
    }

    [ComImport, Guid("3050F37E-98B5-11CF-BB82-00AA00BDCE0B"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IHTMLStyleSheetsCollection
    {
        int length { get; }
        object item(ref object pvarIndex);
    }

    [ComImport, Guid("3050F2E3-98B5-11CF-BB82-00AA00BDCE0B"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IHTMLStyleSheet
    {
        string cssText { get; set; }
    }

    [ComImport, Guid("3050F25A-98B5-11CF-BB82-00AA00BDCE0B"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IHTMLSelectionObject
    {
        object createRange();
    }

    [ComImport, Guid("3050F220-98B5-11CF-BB82-00AA00BDCE0B"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IHTMLTxtRange
    {
        string text { get; set; }
    }

    [ComImport, Guid("3050F5DA-98B5-11CF-BB82-00AA00BDCE0B"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IHTMLDOMNode
    {
        IHTMLDOMNode parentNode { get; }
        IHTMLDOMNode removeChild(IHTMLDOMNode oldChild);
    }
}
