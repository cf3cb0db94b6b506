// Stand-in for DevExpress XtraReports: reads a CodeDOM layout's assignments (or an XML layout) and writes them as XML.
using System.IO;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace DevExpress.XtraReports.UI
{
    public class XtraReport
    {
        XElement root = new XElement("XtraReportsLayoutSerializer");

        public void LoadLayout(Stream stream)
        {
            string text = new StreamReader(stream).ReadToEnd();
            if (text.StartsWith('<'))
            {
                root = XElement.Parse(text);
                return;
            }
            // Unlike DevExpress, which deserializes the layout code into a report, this stub only
            // matches "this.Name = value;" lines as text and stores each value as an XML
            // attribute.
            foreach (Match m in Regex.Matches(text, @"this\.(\w+)(?:\.([\w.]+))? = (.*);"))
            {
                string name = m.Groups[1].Value, value = m.Groups[3].Value.Trim('"');
                Match type = Regex.Match(value, @"^new ([\w.]+)\(\)$");
                XElement control = root.Element(name);
                if (control == null && (type.Success || m.Groups[2].Success))
                    root.Add(control = new XElement(name));
                if (m.Groups[2].Success)
                    control.SetAttributeValue(m.Groups[2].Value, value);
                else if (type.Success)
                    control.SetAttributeValue("ControlType", type.Groups[1].Value);
                else
                    root.SetAttributeValue(name, value);
            }
        }

        public void SaveLayoutToXml(Stream stream)
        {
            new XDocument(root).Save(stream);
        }
    }
}
