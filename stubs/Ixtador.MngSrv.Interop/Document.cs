// Stand-in for the host's managed server: the document, read from the XML file that the
// environment variable IXTADOR_DOCUMENT names, on each call.
using Ixtador;
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace ixtador.mngsrv.impl
{
    /// <summary>
    /// The file holds a Document element of Item elements with Name and Value attributes, which
    /// nest; no variable or no file is an empty document.
    /// </summary>
    public static class Document
    {
        private static XElement Item(string name)
        {
            string path = Environment.GetEnvironmentVariable("IXTADOR_DOCUMENT");
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
                return null;
            return XDocument.Load(path).Root.Elements("Item").FirstOrDefault(item => (string)item.Attribute("Name") == name);
        }

        public static string Get(string name)
        {
            return (string)Item(name)?.Attribute("Value") ?? "";
        }

        public static IOC GetOC(string name)
        {
            XElement item = Item(name);
            return item == null ? null : OC.From(item);
        }

        public static IFn2D GetFunction2D(string name)
        {
            IOC oc = GetOC(name);
            return oc == null ? null : new Function2D(oc);
        }
    }
}
