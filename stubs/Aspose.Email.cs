// Stand-in for Aspose.Email, a paid library that reads and writes PST, OST and OLM stores. It holds
// only the members that the program calls and reads the plain XML store layout of StoreFile.cs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Aspose.Email.Mapi;
using Stubs;

namespace Aspose.Email
{
    public enum MailMessageSaveType
    {
        HtmlFormat
    }

    [Flags]
    public enum HtmlFormatOptions
    {
        None = 0,
        WriteHeader = 1
    }

    public enum ResourceRenderingMode
    {
        EmbedIntoHtml,
        SaveToFile
    }

    public class HtmlSaveOptions
    {
        public MailMessageSaveType MailMessageSaveType { get; set; }
        public HtmlFormatOptions HtmlFormatOptions { get; set; }
        public ResourceRenderingMode ResourceRenderingMode { get; set; }
    }
}

namespace Aspose.Email.Mapi
{
    public class MapiRecipient
    {
        public string DisplayName { get; internal set; }
        public string EmailAddress { get; internal set; }
    }

    public class MapiAttachment
    {
        public string LongFileName { get; internal set; }
        public byte[] BinaryData { get; internal set; }
    }

    public class MapiMessage
    {
        internal readonly XElement Element;

        internal MapiMessage(XElement element)
        {
            Element = element;
        }

        /// <summary>Reads a message saved in the stand-in's MSG form (one Message element).</summary>
        public static MapiMessage Load(string path)
        {
            // This stub parses the file as XML; Aspose.Email's MapiMessage.Load reads an Outlook
            // MSG file, which XElement.Load here would reject.
            return new MapiMessage(XElement.Load(path));
        }

        public string MessageClass { get { return StoreFile.Text(Element, "MessageClass") ?? "IPM.Note"; } }
        public string Subject { get { return StoreFile.Text(Element, "Subject"); } }
        public string SenderName { get { return StoreFile.Text(Element, "SenderName"); } }
        public string SenderEmailAddress { get { return StoreFile.Text(Element, "SenderEmailAddress"); } }
        public string Body { get { return StoreFile.Body(Element); } }

        public List<MapiRecipient> Recipients
        {
            get { return Element.Elements("Recipient").Select(r => new MapiRecipient { DisplayName = StoreFile.Text(r, "Name"), EmailAddress = StoreFile.Text(r, "EmailAddress") }).ToList(); }
        }

        public List<MapiAttachment> Attachments
        {
            get { return Element.Elements("Attachment").Select(a => new MapiAttachment { LongFileName = StoreFile.Text(a, "Name"), BinaryData = Convert.FromBase64String(a.Value.Trim()) }).ToList(); }
        }

        public void Save(string path, HtmlSaveOptions options)
        {
            List<KeyValuePair<string, string>> headers = new List<KeyValuePair<string, string>>();
            if ((options.HtmlFormatOptions & HtmlFormatOptions.WriteHeader) != 0)
            {
                headers.Add(new KeyValuePair<string, string>("From", SenderName + " <" + SenderEmailAddress + ">"));
                headers.Add(new KeyValuePair<string, string>("Sent", StoreFile.Text(Element, "Date")));
                headers.Add(new KeyValuePair<string, string>("To", StoreFile.People(Element, "Recipient")));
                headers.Add(new KeyValuePair<string, string>("Subject", Subject));
            }
            IEnumerable<KeyValuePair<string, string>> links = StoreFile.EmbeddedLinks(Element);
            if (options.ResourceRenderingMode == ResourceRenderingMode.SaveToFile)
            {
                string folderName = Path.GetFileNameWithoutExtension(path) + "_files";
                string folder = Path.Combine(Path.GetDirectoryName(path), folderName);
                List<KeyValuePair<string, string>> saved = new List<KeyValuePair<string, string>>();
                foreach (MapiAttachment attachment in Attachments)
                {
                    Directory.CreateDirectory(folder);
                    File.WriteAllBytes(Path.Combine(folder, Path.GetFileName(attachment.LongFileName)), attachment.BinaryData);
                    saved.Add(new KeyValuePair<string, string>(attachment.LongFileName, folderName + "/" + Uri.EscapeDataString(Path.GetFileName(attachment.LongFileName))));
                }
                links = saved;
            }
            StoreFile.WriteHtml(path, headers, Body, links);
        }

        /// <summary>The item as the class that its message class names, or the message itself.</summary>
        public object ToMapiMessageItem()
        {
            switch (MessageClass.ToUpperInvariant())
            {
                case "IPM.TASK": return new MapiTask(Element);
                case "IPM.CONTACT": return new MapiContact(Element);
                case "IPM.APPOINTMENT": return new MapiCalendar(Element);
                case "IPM.ACTIVITY": return new MapiJournal(Element);
                case "IPM.DISTLIST": return new MapiDistributionList(Element);
                default: return this;
            }
        }
    }

    public enum MapiTaskStatus
    {
        NotStarted,
        InProgress,
        Complete,
        Waiting,
        Deferred
    }

    public class MapiTask
    {
        private readonly XElement element;

        internal MapiTask(XElement element)
        {
            this.element = element;
        }

        public string Subject { get { return StoreFile.Text(element, "Subject"); } }
        public MapiTaskStatus Status { get { return (MapiTaskStatus)Enum.Parse(typeof(MapiTaskStatus), StoreFile.Text(element, "Status") ?? "NotStarted"); } }
        public DateTime StartDate { get { return StoreFile.Date(element, "StartDate"); } }
        public DateTime DueDate { get { return StoreFile.Date(element, "DueDate"); } }
        /// <summary>The recurrence pattern's text, or null for a task that does not recur.</summary>
        public string Recurrence { get { return StoreFile.Text(element, "Recurrence"); } }
        public string BodyHtml { get { return StoreFile.Body(element); } }
    }

    public class MapiContact
    {
        private readonly XElement element;

        internal MapiContact(XElement element)
        {
            this.element = element;
        }

        public string DisplayName { get { return StoreFile.Text(element, "DisplayName"); } }
        public string EmailAddress { get { return StoreFile.Text(element, "EmailAddress"); } }
        public string CompanyName { get { return StoreFile.Text(element, "CompanyName"); } }
        public string BusinessTelephoneNumber { get { return StoreFile.Text(element, "BusinessTelephoneNumber"); } }
        public string Body { get { return StoreFile.Body(element); } }
    }

    public class MapiCalendar
    {
        private readonly XElement element;

        internal MapiCalendar(XElement element)
        {
            this.element = element;
        }

        public string Subject { get { return StoreFile.Text(element, "Subject"); } }
        public string Location { get { return StoreFile.Text(element, "Location"); } }
        public DateTime StartDate { get { return StoreFile.Date(element, "StartDate"); } }
        public DateTime EndDate { get { return StoreFile.Date(element, "EndDate"); } }
        public string Body { get { return StoreFile.Body(element); } }
    }

    public class MapiJournal
    {
        private readonly XElement element;

        internal MapiJournal(XElement element)
        {
            this.element = element;
        }

        public string Subject { get { return StoreFile.Text(element, "Subject"); } }
        public DateTime StartDate { get { return StoreFile.Date(element, "StartDate"); } }
        public DateTime EndDate { get { return StoreFile.Date(element, "EndDate"); } }
        public string Body { get { return StoreFile.Body(element); } }
    }

    public class MapiDistributionListMember
    {
        public string DisplayName { get; internal set; }
        public string EmailAddress { get; internal set; }
    }

    public class MapiDistributionList
    {
        private readonly XElement element;

        internal MapiDistributionList(XElement element)
        {
            this.element = element;
        }

        public string DisplayName { get { return StoreFile.Text(element, "DisplayName"); } }

        public List<MapiDistributionListMember> Members
        {
            get { return element.Elements("Member").Select(m => new MapiDistributionListMember { DisplayName = StoreFile.Text(m, "Name"), EmailAddress = StoreFile.Text(m, "EmailAddress") }).ToList(); }
        }
    }
}

namespace Aspose.Email.Storage.Pst
{
    public class MessageInfo
    {
        private readonly XElement element;

        internal MessageInfo(XElement element)
        {
            this.element = element;
            // In this stub the entry id is the folder id, a slash and the item's zero-based
            // position among its folder's messages, so it shifts when an earlier item is removed;
            // in Aspose.Email it is the item's MAPI entry id.
            EntryIdString = StoreFile.FolderId(element.Parent) + "/" + element.ElementsBeforeSelf("Message").Count();
        }

        public string EntryIdString { get; private set; }
        public string Subject { get { return StoreFile.Text(element, "Subject"); } }
        public string SenderName { get { return StoreFile.Text(element, "SenderName"); } }
        public DateTime Date { get { return StoreFile.Date(element, "Date"); } }
    }

    public class FolderInfo
    {
        private readonly XElement element;

        internal FolderInfo(XElement element)
        {
            this.element = element;
        }

        public string DisplayName { get { return StoreFile.Text(element, "Name"); } }
        public string EntityIdStr { get { return StoreFile.FolderId(element); } }
        public string ContainerClass { get { return StoreFile.Text(element, "ContainerClass") ?? "IPF.Note"; } }
        public int ContentCount { get { return element.Elements("Message").Count(); } }
        public int SubFolderCount { get { return element.Elements("Folder").Count(); } }

        public FolderInfo[] GetSubFolders()
        {
            return element.Elements("Folder").Select(f => new FolderInfo(f)).ToArray();
        }

        /// <summary>Up to count items, from the zero-based index start on.</summary>
        public List<MessageInfo> GetContents(int start, int count)
        {
            return element.Elements("Message").Skip(start).Take(count).Select(m => new MessageInfo(m)).ToList();
        }

        public FolderInfo AddSubFolder(string name)
        {
            XElement folder = new XElement("Folder", new XAttribute("Name", name), new XAttribute("ContainerClass", "IPF.Note"));
            element.Add(folder);
            return new FolderInfo(folder);
        }

        public void AddMessage(MapiMessage message)
        {
            element.Add(new XElement(message.Element));
        }
    }

    public class PersonalStorage : IDisposable
    {
        private readonly string path;
        private readonly bool writable;
        private readonly XElement root;

        private PersonalStorage(string path, bool writable, XElement root)
        {
            this.path = path;
            this.writable = writable;
            this.root = root;
        }

        public static PersonalStorage FromFile(string path, bool writable)
        {
            return new PersonalStorage(path, writable, StoreFile.Load(path));
        }

        /// <summary>A new, empty store; it is written to the file when disposed.</summary>
        public static PersonalStorage Create(string path)
        {
            // Aspose.Email's Create also takes a file format version; this stub takes only the
            // path and creates no file until Dispose.
            return new PersonalStorage(path, true, new XElement("Store", new XAttribute("Name", Path.GetFileNameWithoutExtension(path))));
        }

        public FolderInfo RootFolder { get { return new FolderInfo(root); } }

        public bool TryToGetFolderById(string id, out FolderInfo folder)
        {
            XElement found = StoreFile.FindFolder(root, id);
            folder = found == null ? null : new FolderInfo(found);
            return found != null;
        }

        public MapiMessage ExtractMessage(string entryId)
        {
            XElement message = StoreFile.FindMessage(root, entryId);
            if (message == null)
            {
                throw new ArgumentException("No item has the id " + entryId + ".");
            }
            return new MapiMessage(message);
        }

        public void Dispose()
        {
            // In this stub, folders and messages added to the store reach the file only here, and
            // only when the store is writable; Aspose.Email writes such changes to the file as
            // they are made.
            if (writable)
            {
                root.Save(path);
            }
        }
    }
}

namespace Aspose.Email.Storage.Olm
{
    public class OlmMessageInfo
    {
        internal readonly XElement Element;

        internal OlmMessageInfo(XElement element)
        {
            Element = element;
        }

        public string Subject { get { return StoreFile.Text(Element, "Subject"); } }
        public string SenderName { get { return StoreFile.Text(Element, "SenderName"); } }
        public DateTime Date { get { return StoreFile.Date(Element, "Date"); } }
        public string EntryId { get { return StoreFile.FolderId(Element.Parent) + "/" + Element.ElementsBeforeSelf("Message").Count(); } }
    }

    public class OlmFolder
    {
        private readonly XElement element;

        internal OlmFolder(XElement element)
        {
            this.element = element;
        }

        public string Name { get { return StoreFile.Text(element, "Name"); } }
        public int MessageCount { get { return element.Elements("Message").Count(); } }

        public List<OlmFolder> SubFolders
        {
            get { return element.Elements("Folder").Select(f => new OlmFolder(f)).ToList(); }
        }

        public OlmFolder GetSubFolder(string name, bool ignoreCase)
        {
            return SubFolders.FirstOrDefault(f => string.Equals(f.Name, name, ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal));
        }

        public IEnumerable<OlmMessageInfo> EnumerateMessages(int start, int count)
        {
            return element.Elements("Message").Skip(start).Take(count).Select(m => new OlmMessageInfo(m));
        }
    }

    public class OlmStorage : IDisposable
    {
        private readonly XElement root;

        private OlmStorage(XElement root)
        {
            this.root = root;
        }

        public static OlmStorage FromFile(string path)
        {
            return new OlmStorage(StoreFile.Load(path));
        }

        public List<OlmFolder> FolderHierarchy
        {
            get { return new OlmFolder(root).SubFolders; }
        }

        public OlmFolder GetFolder(string name, bool ignoreCase)
        {
            return new OlmFolder(root).GetSubFolder(name, ignoreCase);
        }

        public MapiMessage ExtractMapiMessage(OlmMessageInfo info)
        {
            return new MapiMessage(info.Element);
        }

        public void Dispose()
        {
            // Nothing stays open: the file was read whole by FromFile.
        }
    }
}
