// Shared by the two stand-ins in this folder (Aspose.Email and Redemption): reads and writes the
// plain XML store layout that stands in for PST, OST and OLM files here (see README.md).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.Linq;

namespace Stubs
{
    internal static class StoreFile
    {
        public static XElement Load(string path)
        {
            XElement root;
            try
            {
                root = XElement.Load(path);
            }
            catch (Exception ex)
            {
                throw new InvalidDataException(Path.GetFileName(path) + " is not a valid store file: " + ex.Message, ex);
            }
            if (root.Name != "Store")
            {
                throw new InvalidDataException(Path.GetFileName(path) + " is not a valid store file.");
            }
            return root;
        }

        // Ids follow the places in the file: the store's root is "F", its third folder "F.2", the
        // fifth item of that folder "F.2/4".
        public static string FolderId(XElement folder)
        {
            if (folder.Name == "Store")
            {
                return "F";
            }
            return FolderId(folder.Parent) + "." + folder.ElementsBeforeSelf("Folder").Count();
        }

        public static XElement FindFolder(XElement root, string id)
        {
            if (id == null || !id.StartsWith("F"))
            {
                return null;
            }
            XElement folder = root;
            foreach (string part in id.Substring(1).Split(new[] { '.' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int index;
                if (folder == null || !int.TryParse(part, out index))
                {
                    return null;
                }
                folder = folder.Elements("Folder").ElementAtOrDefault(index);
            }
            return folder;
        }

        public static XElement FindMessage(XElement root, string id)
        {
            int slash = id == null ? -1 : id.LastIndexOf('/');
            int index;
            if (slash < 0 || !int.TryParse(id.Substring(slash + 1), out index))
            {
                return null;
            }
            XElement folder = FindFolder(root, id.Substring(0, slash));
            return folder == null ? null : folder.Elements("Message").ElementAtOrDefault(index);
        }

        public static string Text(XElement e, string name)
        {
            return (string)e.Attribute(name);
        }

        public static DateTime Date(XElement e, string name)
        {
            string value = Text(e, name);
            return value == null ? DateTime.MinValue : DateTime.Parse(value, CultureInfo.InvariantCulture);
        }

        public static string Body(XElement message)
        {
            return (string)message.Element("Body");
        }

        public static string People(XElement message, string elementName)
        {
            return string.Join("; ", message.Elements(elementName).Select(p => Text(p, "Name") + " <" + Text(p, "EmailAddress") + ">"));
        }

        // An HTML page: the header lines that have a value, then the body, then links to the
        // attachments (each link text is the attachment's name).
        public static void WriteHtml(string path, IEnumerable<KeyValuePair<string, string>> headers, string body, IEnumerable<KeyValuePair<string, string>> links)
        {
            StringBuilder html = new StringBuilder("<html><head><meta charset=\"utf-8\"></head><body>");
            foreach (KeyValuePair<string, string> header in headers.Where(h => !string.IsNullOrEmpty(h.Value)))
            {
                html.Append("<b>" + WebUtility.HtmlEncode(header.Key) + ":</b> " + WebUtility.HtmlEncode(header.Value) + "<br/>");
            }
            html.Append("<hr/><div style=\"white-space:pre-wrap\">" + WebUtility.HtmlEncode(body) + "</div>");
            foreach (KeyValuePair<string, string> link in links)
            {
                html.Append("<br/><a href=\"" + link.Value + "\">" + WebUtility.HtmlEncode(link.Key) + "</a>");
            }
            File.WriteAllText(path, html.Append("</body></html>").ToString());
        }

        public static IEnumerable<KeyValuePair<string, string>> EmbeddedLinks(XElement message)
        {
            return message.Elements("Attachment").Select(a => new KeyValuePair<string, string>(Text(a, "Name"), "data:application/octet-stream;base64," + a.Value.Trim()));
        }
    }
}
