// Stand-in for Redemption, the COM library that reaches Outlook's profiles and stores through MAPI.
// Outlook is not on this machine: the profiles are the subfolders of the folder that the
// environment variable OUTLOOK_PROFILES names, and each .pst or .ost file in a profile is one of its
// stores, in the plain XML store layout of StoreFile.cs. Only the members that the program calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Stubs;

namespace Redemption
{
    public enum rdoSaveAsType
    {
        olMSG,
        olHTMLEmbeddedImages
    }

    public class RDOSession
    {
        private List<RDOStore> stores = new List<RDOStore>();

        private static string ProfilesFolder
        {
            get { return Environment.GetEnvironmentVariable("OUTLOOK_PROFILES") ?? ""; }
        }

        public List<string> Profiles
        {
            // With OUTLOOK_PROFILES unset the folder is empty, no profile is listed and every
            // Logon throws; Redemption lists the MAPI profiles of the machine instead.
            get { return Directory.Exists(ProfilesFolder) ? Directory.GetDirectories(ProfilesFolder).Select(Path.GetFileName).OrderBy(p => p).ToList() : new List<string>(); }
        }

        public bool LoggedOn { get; private set; }

        public List<RDOStore> Stores
        {
            get { return stores; }
        }

        public void Logon(string profileName)
        {
            if (string.IsNullOrEmpty(profileName) || !Profiles.Contains(profileName))
            {
                throw new ArgumentException("The Outlook profile \"" + profileName + "\" does not exist.");
            }
            stores = Directory.GetFiles(Path.Combine(ProfilesFolder, profileName))
                .Where(f => f.EndsWith(".pst", StringComparison.OrdinalIgnoreCase) || f.EndsWith(".ost", StringComparison.OrdinalIgnoreCase))
                .OrderBy(f => f).Select(f => new RDOStore(f, StoreFile.Load(f))).ToList();
            LoggedOn = true;
        }

        public void Logoff()
        {
            stores = new List<RDOStore>();
            LoggedOn = false;
        }

        public RDOStore GetStoreFromID(string storeId)
        {
            RDOStore store = stores.FirstOrDefault(s => s.EntryID == storeId);
            if (store == null)
            {
                throw new ArgumentException(LoggedOn ? "No store has the id " + storeId + "." : "The session is not logged on.");
            }
            return store;
        }
    }

    public class RDOStore
    {
        private readonly XElement root;

        internal RDOStore(string path, XElement root)
        {
            // In this stub a store's EntryID is its file path, which GetStoreFromID compares
            // exactly; Redemption gives stores hex MAPI entry ids.
            EntryID = path;
            this.root = root;
        }

        public string EntryID { get; private set; }
        public string Name { get { return StoreFile.Text(root, "Name"); } }
        public RDOFolder RootFolder { get { return new RDOFolder(root); } }

        public RDOFolder GetFolderFromID(string entryId)
        {
            XElement folder = StoreFile.FindFolder(root, entryId);
            if (folder == null)
            {
                throw new ArgumentException("No folder has the id " + entryId + ".");
            }
            return new RDOFolder(folder);
        }

        public RDOMail GetMessageFromID(string entryId)
        {
            XElement message = StoreFile.FindMessage(root, entryId);
            if (message == null)
            {
                throw new ArgumentException("No item has the id " + entryId + ".");
            }
            return RDOMail.Create(message, entryId);
        }
    }

    public class RDOFolder
    {
        private readonly XElement element;

        internal RDOFolder(XElement element)
        {
            this.element = element;
        }

        public string Name { get { return StoreFile.Text(element, "Name"); } }
        public string EntryID { get { return StoreFile.FolderId(element); } }
        public string ContainerClass { get { return StoreFile.Text(element, "ContainerClass") ?? "IPF.Note"; } }

        public List<RDOFolder> Folders
        {
            get { return element.Elements("Folder").Select(f => new RDOFolder(f)).ToList(); }
        }

        public RDOItems Items
        {
            get { return new RDOItems(element.Elements("Message").ToList(), EntryID); }
        }
    }

    public class RDOItems
    {
        private readonly List<XElement> messages;
        private readonly string folderId;

        internal RDOItems(List<XElement> messages, string folderId)
        {
            this.messages = messages;
            this.folderId = folderId;
        }

        public int Count { get { return messages.Count; } }

        /// <summary>The items are numbered from 1.</summary>
        public RDOMail this[int index]
        {
            // In this stub an item's EntryID is its folder's id, a slash and its zero-based
            // position, so items 1 and 2 get positions 0 and 1; Redemption gives hex MAPI entry
            // ids.
            get { return RDOMail.Create(messages[index - 1], folderId + "/" + (index - 1)); }
        }
    }

    public class RDOMail
    {
        private XElement element;

        // The item class that the message class names; TaskRequest stands before Task, since
        // each is matched by the start of the message class.
        private static readonly KeyValuePair<string, Func<RDOMail>>[] kinds =
        {
            new KeyValuePair<string, Func<RDOMail>>("IPM.Post", () => new RDOPostItem()),
            new KeyValuePair<string, Func<RDOMail>>("IPM.Contact", () => new RDOContactItem()),
            new KeyValuePair<string, Func<RDOMail>>("IPM.DistList", () => new RDODistListItem()),
            new KeyValuePair<string, Func<RDOMail>>("IPM.Document", () => new RDODocumentItem()),
            new KeyValuePair<string, Func<RDOMail>>("IPM.Appointment", () => new RDOAppointmentItem()),
            new KeyValuePair<string, Func<RDOMail>>("IPM.Schedule.Meeting", () => new RDOMeetingItem()),
            new KeyValuePair<string, Func<RDOMail>>("IPM.StickyNote", () => new RDONoteItem()),
            new KeyValuePair<string, Func<RDOMail>>("IPM.TaskRequest", () => new RDOTaskRequestItem()),
            new KeyValuePair<string, Func<RDOMail>>("IPM.Task", () => new RDOTaskItem()),
            new KeyValuePair<string, Func<RDOMail>>("REPORT.", () => new RDOReportItem()),
            new KeyValuePair<string, Func<RDOMail>>("IPM.Activity", () => new RDOJournalItem()),
        };

        internal static RDOMail Create(XElement element, string entryId)
        {
            string messageClass = StoreFile.Text(element, "MessageClass") ?? "IPM.Note";
            KeyValuePair<string, Func<RDOMail>> kind = kinds.FirstOrDefault(k => messageClass.StartsWith(k.Key, StringComparison.OrdinalIgnoreCase));
            RDOMail mail = kind.Value == null ? new RDOMail() : kind.Value();
            mail.element = element;
            mail.EntryID = entryId;
            return mail;
        }

        protected string Field(string name)
        {
            return StoreFile.Text(element, name);
        }

        public string EntryID { get; private set; }
        public string MessageClass { get { return Field("MessageClass") ?? "IPM.Note"; } }
        public string Subject { get { return Field("Subject"); } }
        public string SenderName { get { return Field("SenderName"); } }
        public DateTime ReceivedTime { get { return StoreFile.Date(element, "Date"); } }

        /// <summary>
        /// olMSG writes the item alone in the stand-in's store layout, which MapiMessage.Load
        /// reads; olHTMLEmbeddedImages writes an HTML page of its header fields, its body and its
        /// attachments embedded in the page.
        /// </summary>
        public void SaveAs(string path, rdoSaveAsType type)
        {
            if (type == rdoSaveAsType.olMSG)
            {
                element.Save(path);
                return;
            }
            List<KeyValuePair<string, string>> headers = element.Attributes().Where(a => a.Name != "MessageClass")
                .Select(a => new KeyValuePair<string, string>(a.Name.LocalName, a.Value)).ToList();
            headers.Add(new KeyValuePair<string, string>("To", StoreFile.People(element, "Recipient")));
            headers.Add(new KeyValuePair<string, string>("Members", StoreFile.People(element, "Member")));
            StoreFile.WriteHtml(path, headers, StoreFile.Body(element), StoreFile.EmbeddedLinks(element));
        }
    }

    public class RDOPostItem : RDOMail
    {
    }

    public class RDOContactItem : RDOMail
    {
        public string DisplayName { get { return Field("DisplayName"); } }
        public string EmailAddress { get { return Field("EmailAddress"); } }
    }

    public class RDODistListItem : RDOMail
    {
    }

    public class RDODocumentItem : RDOMail
    {
    }

    public class RDOAppointmentItem : RDOMail
    {
    }

    public class RDOMeetingItem : RDOMail
    {
    }

    public class RDONoteItem : RDOMail
    {
    }

    public class RDOTaskRequestItem : RDOMail
    {
    }

    public class RDOTaskItem : RDOMail
    {
    }

    public class RDOReportItem : RDOMail
    {
    }

    public class RDOJournalItem : RDOMail
    {
    }
}
