// Stand-in for the Windows Runtime's Windows.Data.Xml.Dom (Windows only): the members the program calls,
// handing the DOM work on to System.Xml.
namespace Windows.Data.Xml.Dom
{
    public class XmlDocument
    {
        readonly System.Xml.XmlDocument document = new System.Xml.XmlDocument();

        /// <summary>
        /// The Windows Runtime class has a public parameterless constructor and a LoadXml method;
        /// this stub instead parses the markup in an internal constructor.
        /// </summary>
        internal XmlDocument(string xml)
        {
            document.LoadXml(xml);
        }

        public XmlNodeList GetElementsByTagName(string tagName)
        {
            return new XmlNodeList(document.GetElementsByTagName(tagName));
        }

        public XmlNode CreateTextNode(string data)
        {
            return new XmlNode(document.CreateTextNode(data));
        }

        public XmlNode CreateAttribute(string name)
        {
            return new XmlNode(document.CreateAttribute(name));
        }

        public string GetXml()
        {
            return document.OuterXml;
        }
    }

    public class XmlNodeList(System.Xml.XmlNodeList list)
    {
        public uint Count => (uint)list.Count;

        public XmlNode Item(uint index)
        {
            return new XmlNode(list[(int)index]);
        }
    }

    public class XmlNode(System.Xml.XmlNode node)
    {
        internal System.Xml.XmlNode Node => node;

        public object NodeValue
        {
            get => node.Value;
            set => node.Value = value?.ToString();
        }

        public XmlNamedNodeMap Attributes => new XmlNamedNodeMap(node.Attributes);

        public void AppendChild(XmlNode newChild)
        {
            node.AppendChild(newChild.Node);
        }
    }

    public class XmlNamedNodeMap(System.Xml.XmlAttributeCollection attributes)
    {
        public void SetNamedItem(XmlNode node)
        {
            attributes.SetNamedItem(node.Node);
        }
    }
}
