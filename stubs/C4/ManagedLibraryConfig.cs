// Replacement for the library core's configuration reader: the Library elements of a project's
// configuration XML, as ConfUIClient.LibsToXml writes them.
using System.Linq;
using System.Xml;

namespace C4
{
    public class ManagedLibraryConfig
    {
        private ManagedLibraryDescription[] m_descriptions = new ManagedLibraryDescription[0];

        public void ReadFromXml(string xml)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            m_descriptions = doc.SelectNodes("//Library").Cast<XmlElement>()
                .Select(e => new ManagedLibraryDescription(e)).ToArray();
        }

        public ManagedLibraryDescription[] GetLibraryDescriptions()
        {
            return m_descriptions;
        }
    }

    public class ManagedLibraryDescription
    {
        private readonly XmlElement m_element;

        internal ManagedLibraryDescription(XmlElement element)
        {
            m_element = element;
        }

        public string GetInternalName()
        {
            return m_element.GetAttribute("InternalName");
        }

        public string GetDisplayName()
        {
            return m_element.GetAttribute("DisplayName");
        }

        public string GetLibraryAttachName()
        {
            return m_element.GetAttribute("LibraryAttachName");
        }

        public bool GetIsReadOnly()
        {
            bool readOnly;
            return bool.TryParse(m_element.GetAttribute("IsReadOnly"), out readOnly) && readOnly;
        }
    }
}
