/*
 * Builds and drives the main window of a mail-store browser. Outlook profiles are opened through
 * Redemption, and OST, PST and OLM files through Aspose.Email; each source appears as a tree of
 * folders. Selecting a node sets the static m_View* fields. listPage and backItems then read those
 * fields to fill the grid with pages of up to 1000 items, with m_ViewInitial, m_ViewLast and
 * m_LastAddition carrying the page from one call to the next. Double-clicking a row renders that
 * item into Preview.html in the temp folder and points the browser control at it. Every operation
 * logs on to the session or opens the storage itself, and logs off or disposes it before
 * returning. The Find* helpers collect checked nodes and source roots for other dialogs.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Aspose.Email;
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Pst;
using Aspose.Email.Storage.Olm;
using Redemption;

namespace BelsaNor
{
    public partial class MainFormCustom : Form
    {
        // The head of every preview page. The two media blocks define the same classes. The only
        // difference is pageHeader, which is hidden on screen and shown when printing.
        private static readonly string m_PreviewHead = "<html><head><meta charset=\"utf-8\"><style type=\"text/css\">" +
         "h4{text-align: left;}" +
        "@media screen {" +
        ".headerLineTitle" +
            "{width:1.5in;display:inline-block;margin:0in;margin-bottom:.0001pt;font-size:11.0pt;font-family:\"Calibri\",\"sans - serif\";font-weight:bold;}" +
        ".headerLineText" +
            "{display:inline;margin:0in;margin-bottom:.0001pt;font-size:11.0pt;font-family:\"Calibri\",\"sans - serif\";font-weight:normal;}" +
        ".pageHeader" +
            "{font-size:14.0pt;font-family:\"Calibri\",\"sans - serif\";font-weight:bold;visibility:hidden;display:none;}" +
        "}" +
        "@media print{" +
        ".headerLineTitle" +
            "{width:1.5in;display:inline-block;margin:0in;margin-bottom:.0001pt;font-size:11.0pt;font-family:\"Calibri\",\"sans - serif\";font-weight:bold;}" +
        ".headerLineText" +
            "{display:inline;margin:0in;margin-bottom:.0001pt;font-size:11.0pt;font-family:\"Calibri\",\"sans - serif\";font-weight:normal;}" +
        " .pageHeader " +
            "{font-size:14.0pt;font-family:\"Calibri\",\"sans - serif\";font-weight:bold;visibility:visible;display:block; }"+
        "}"+
        "</style></head><body>";

        /// <summary>
        /// Renders a task as a header-only page into Preview.html. The item is resolved at runtime
        /// through the dynamic argument, so a message that doesn't convert to a MapiTask fails the
        /// cast and is only reported in a message box, not logged. The page gets a line for
        /// Subject, one for Status, Start and End dates, and a Recurrence line of Yes or None.
        /// </summary>
        public void previewTask(dynamic msg)
        {
            try
            {
                // Converts the stored message into its task form; an InvalidCastException lands in
                // the catch below.
                MapiTask task = (MapiTask)msg.ToMapiMessageItem();
                string strTempPreview = m_TempDirectory + "\\Preview.html";
                // An existing Preview.html is kept as it is and nothing is written.
                // CellDoubleClick deletes the file before dispatching here, so a fresh page is
                // normally produced.
                if (File.Exists(strTempPreview) == false)
                {
                    // StreamWriter's default UTF-8 encoding matches the charset that m_PreviewHead
                    // declares.
                    TextWriter tw = new StreamWriter(strTempPreview);
                    string html = m_PreviewHead;
                    tw.WriteLine(html);

                    // A null subject writes no Subject line at all, rather than an empty one.
                    if (task.Subject != null)
                    {
                        // The subject is HTML-encoded, so characters such as < or & in it show as
                        // text instead of breaking the markup.
                        string subject = "<span class='headerLineTitle'>Subject:</span>" + "<span class='headerLineText'>" + System.Net.WebUtility.HtmlEncode(task.Subject) + "</span>"
                            + "<br/>";
                        tw.WriteLine(subject);
                    }
                    // Only these five statuses produce a Status line. Any other value of
                    // task.Status leaves the line out.
                    if (task.Status == MapiTaskStatus.NotStarted)
                    {
                        string status = "<span class='headerLineTitle'>Status:</span>" + "<span class='headerLineText'> NotStarted </span>"
                            + "<br/>";
                        tw.WriteLine(status);
                    }
                    else if (task.Status == MapiTaskStatus.Complete)
                    {
                        string status = "<span class='headerLineTitle'>Status:</span>" + "<span class='headerLineText'> Complete </span>"
                            + "<br/>";
                        tw.WriteLine(status);
                    }
                    else if (task.Status == MapiTaskStatus.InProgress)
                    {
                        string status = "<span class='headerLineTitle'>Status:</span>" + "<span class='headerLineText'> InProgress </span>"
                            + "<br/>";
                        tw.WriteLine(status);
                    }
                    else if (task.Status == MapiTaskStatus.Waiting)
                    {
                        string status = "<span class='headerLineTitle'>Status:</span>" + "<span class='headerLineText'> Waiting </span>"
                            + "<br/>";
                        tw.WriteLine(status);
                    }
                    else if (task.Status == MapiTaskStatus.Deferred)
                    {
                        string status = "<span class='headerLineTitle'>Status:</span>" + "<span class='headerLineText'> Deferred </span>"
                            + "<br/>";
                        tw.WriteLine(status);
                    }
                    // The long date form follows the current culture, so the same task reads
                    // differently on machines with other regional settings.
                    if (task.StartDate.ToLongDateString() != null)
                    {
                        string startdate = "<span class='headerLineTitle'>Start Date:</span>" + "<span class='headerLineText'>" + task.StartDate.ToLongDateString() + "</span>"
                            + "<br/>";
                        tw.WriteLine(startdate);
                    }
                    if (task.DueDate.ToLongDateString() != null)
                    {
                        string enddate = "<span class='headerLineTitle'>End Date:</span>" + "<span class='headerLineText'>" + task.DueDate.ToLongDateString() + "</span>"
                            + "<br/>";
                        tw.WriteLine(enddate);
                    }
                    // Any recurrence object, whatever its pattern, is shown simply as Yes.
                    if (task.Recurrence != null)
                    {
                        string recur = "<span class='headerLineTitle'>Reccurence:</span>" + "<span class='headerLineText'> Yes </span>"
                            + "<br/>";
                        tw.WriteLine(recur);
                    }
                    else
                    {
                        string recur = "<span class='headerLineTitle'>Reccurence:</span>" + "<span class='headerLineText'> None </span>"
                            + "<br/>";
                        tw.WriteLine(recur);
                    }
                    html = "</body></html>";
                    tw.WriteLine(html);
                    if (task.BodyHtml != null)
                    {
                        tw.WriteLine(task.BodyHtml);
                    }
                    // Closing flushes the writer and releases the file, so the browser control can
                    // open it afterwards.
                    tw.Close();
                }
            }
            catch (Exception tr1)
            {
                TopMostMessageBox.Show(tr1.Message, "OST to PST Pro", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Shows the item on the clicked grid row in the browser control. It reads the click
        /// arguments stored in m_ClickArgs, uses the row Tag as the entry ID, and picks the renderer
        /// from m_ViewType ("Outlook" or "OST/PST").
        /// </summary>
        public void CellDoubleClick()
        {
            try
            {
                // The cast throws if m_ClickArgs holds anything other than cell event arguments,
                // and the outer catch then reports it.
                var r = (DataGridViewCellEventArgs)m_ClickArgs;
                // RowIndex is -1 when the column header row is double-clicked, and there is no
                // item to show.
                if (r.RowIndex == -1)
                {
                    return;
                }
                DataGridViewRow row = dataGridView1.Rows[r.RowIndex];

                if (row != null)
                {
                    // The previous preview is removed first: the page itself and the Preview_files
                    // folder beside it, which holds resources saved with an earlier page.
                    var strTempPreview = Path.Combine(m_TempDirectory, "Preview.html");
                    var strTempPreviewFolder = Path.Combine(m_TempDirectory, "Preview_files");
                    if (File.Exists(strTempPreview))
                    {
                        File.Delete(strTempPreview);
                    }
                    if (Directory.Exists(strTempPreviewFolder))
                    {
                        string[] files = Directory.GetFiles(strTempPreviewFolder);

                        foreach (string file in files)
                        {
                            FileInfo fi = new FileInfo(file);
                            // Resetting the attributes clears a read-only flag, which would
                            // otherwise make File.Delete throw.
                            fi.Attributes = FileAttributes.Normal;
                            File.Delete(file);
                        }
                        // Directory.Delete without recursion throws if a subfolder remains, since
                        // only files are removed above. The outer catch then logs and shows that
                        // error.
                        Directory.Delete(strTempPreviewFolder);
                    }

                    // The Outlook path reads the item through the Redemption session; the OST/PST
                    // path below reads it from the file.
                    if (m_ViewType.Equals("Outlook"))
                    {
                        try
                        {
                            // Logging off first makes the Logon below start a fresh session, even
                            // if an earlier operation left one open.
                            if (m_NS != null && m_NS.LoggedOn)
                            {
                                m_NS.Logoff();
                            }
                            m_NS.Logon(m_ChoosedProfile);
                            // row.Tag holds the entry ID that addRow stored when the grid was
                            // filled. It is looked up in the store of the viewed folder.
                            RDOMail mail = m_NS.GetStoreFromID(m_ViewStoreID).GetMessageFromID((string)row.Tag);

                            var strTempPreview1 = Path.Combine(m_TempDirectory, "Preview.html");
                            var strTempPreviewFolder1 = Path.Combine(m_TempDirectory, "Preview_files");
                            if (File.Exists(strTempPreview1))
                            {
                                File.Delete(strTempPreview1);
                            }
                            if (Directory.Exists(strTempPreviewFolder1))
                            {
                                string[] files = Directory.GetFiles(strTempPreviewFolder1);

                                foreach (string file in files)
                                {
                                    FileInfo fi = new FileInfo(file);
                                    fi.Attributes = FileAttributes.Normal;
                                    File.Delete(file);
                                }
                                Directory.Delete(strTempPreviewFolder1);
                            }

                            // Message classes are matched by upper-casing both sides and testing
                            // for a substring, so the order of the branches matters.
                            // "IPM.TaskRequest" also contains "IPM.TASK", so the task-request test
                            // must stay ahead of the task test. A class such as
                            // "REPORT.IPM.Note.NDR" contains "IPM.NOTE" and takes this first
                            // branch. Each branch casts with "as", so a mismatched type gives null
                            // and SaveAs throws into the catch below.
                            if (mail.MessageClass.ToUpper().Contains("IPM.Note".ToUpper()))
                            {
                                // The item is saved as HTML with its images embedded. The control
                                // is then updated through Invoke, because this method may run off
                                // the UI thread.
                                mail.SaveAs(strTempPreview1, rdoSaveAsType.olHTMLEmbeddedImages);
                                wB.Invoke((Action)(() => wB.Url = new Uri(@"file:///" + strTempPreview1)));
                                wB.Invoke((Action)(() => wB.Refresh()));
                                wB.Invoke((Action)(() => wB.Show()));
                            }
                            else if (mail.MessageClass.ToUpper().Contains("IPM.Post".ToUpper()))
                            {
                                (mail as RDOPostItem).SaveAs(strTempPreview1, rdoSaveAsType.olHTMLEmbeddedImages);
                                wB.Invoke((Action)(() => wB.Url = new Uri(@"file:///" + strTempPreview1)));
                                wB.Invoke((Action)(() => wB.Refresh()));
                                wB.Invoke((Action)(() => wB.Show()));
                            }
                            else if (mail.MessageClass.ToUpper().Contains("IPM.Contact".ToUpper()))
                            {
                                (mail as RDOContactItem).SaveAs(strTempPreview1, rdoSaveAsType.olHTMLEmbeddedImages);
                                wB.Invoke((Action)(() => wB.Url = new Uri(@"file:///" + strTempPreview1)));
                                wB.Invoke((Action)(() => wB.Refresh()));
                                wB.Invoke((Action)(() => wB.Show()));
                            }
                            else if (mail.MessageClass.ToUpper().Contains("IPM.distlist".ToUpper()))
                            {
                                (mail as RDODistListItem).SaveAs(strTempPreview1, rdoSaveAsType.olHTMLEmbeddedImages);
                                wB.Invoke((Action)(() => wB.Url = new Uri(@"file:///" + strTempPreview1)));
                                wB.Invoke((Action)(() => wB.Refresh()));
                                wB.Invoke((Action)(() => wB.Show()));
                            }
                            else if (mail.MessageClass.ToUpper().Contains("IPM.document".ToUpper()))
                            {
                                (mail as RDODocumentItem).SaveAs(strTempPreview1, rdoSaveAsType.olHTMLEmbeddedImages);
                                wB.Invoke((Action)(() => wB.Url = new Uri(@"file:///" + strTempPreview1)));
                                wB.Invoke((Action)(() => wB.Refresh()));
                                wB.Invoke((Action)(() => wB.Show()));
                            }
                            else if (mail.MessageClass.ToUpper().Contains("IPM.Appointment".ToUpper()))
                            {
                                (mail as RDOAppointmentItem).SaveAs(strTempPreview1, rdoSaveAsType.olHTMLEmbeddedImages);
                                wB.Invoke((Action)(() => wB.Url = new Uri(@"file:///" + strTempPreview1)));
                                wB.Invoke((Action)(() => wB.Refresh()));
                                wB.Invoke((Action)(() => wB.Show()));
                            }
                            else if (mail.MessageClass.ToUpper().Contains("IPM.Meeting".ToUpper()))
                            {
                                (mail as RDOMeetingItem).SaveAs(strTempPreview1, rdoSaveAsType.olHTMLEmbeddedImages);
                                wB.Invoke((Action)(() => wB.Url = new Uri(@"file:///" + strTempPreview1)));
                                wB.Invoke((Action)(() => wB.Refresh()));
                                wB.Invoke((Action)(() => wB.Show()));
                            }
                            else if (mail.MessageClass.ToUpper().Contains("IPM.Stickynote".ToUpper()))
                            {
                                (mail as RDONoteItem).SaveAs(strTempPreview1, rdoSaveAsType.olHTMLEmbeddedImages);
                                wB.Invoke((Action)(() => wB.Url = new Uri(@"file:///" + strTempPreview1)));
                                wB.Invoke((Action)(() => wB.Refresh()));
                                wB.Invoke((Action)(() => wB.Show()));
                            }
                            else if (mail.MessageClass.ToUpper().Contains("IPM.Taskrequest".ToUpper()))
                            {
                                (mail as RDOTaskRequestItem).SaveAs(strTempPreview1, rdoSaveAsType.olHTMLEmbeddedImages);
                                wB.Invoke((Action)(() => wB.Url = new Uri(@"file:///" + strTempPreview1)));
                                wB.Invoke((Action)(() => wB.Refresh()));
                                wB.Invoke((Action)(() => wB.Show()));
                            }
                            else if (mail.MessageClass.ToUpper().Contains("IPM.task".ToUpper()))
                            {
                                (mail as RDOTaskItem).SaveAs(strTempPreview1, rdoSaveAsType.olHTMLEmbeddedImages);
                                wB.Invoke((Action)(() => wB.Url = new Uri(@"file:///" + strTempPreview1)));
                                wB.Invoke((Action)(() => wB.Refresh()));
                                wB.Invoke((Action)(() => wB.Show()));
                            }
                            else if (mail.MessageClass.ToUpper().Contains("IPM.report".ToUpper()))
                            {
                                (mail as RDOReportItem).SaveAs(strTempPreview1, rdoSaveAsType.olHTMLEmbeddedImages);
                                wB.Invoke((Action)(() => wB.Url = new Uri(@"file:///" + strTempPreview1)));
                                wB.Invoke((Action)(() => wB.Refresh()));
                                wB.Invoke((Action)(() => wB.Show()));
                            }
                            else if (mail.MessageClass.ToUpper().Contains("IPM.journal".ToUpper()) || mail.MessageClass.ToUpper().Contains("IPM.activity".ToUpper()))
                            {
                                (mail as RDOJournalItem).SaveAs(strTempPreview1, rdoSaveAsType.olHTMLEmbeddedImages);
                                wB.Invoke((Action)(() => wB.Url = new Uri(@"file:///" + strTempPreview1)));
                                wB.Invoke((Action)(() => wB.Refresh()));
                                wB.Invoke((Action)(() => wB.Show()));
                            }
                            else
                            {
                                // Classes that match none of the tests above are saved through the
                                // base RDOMail.
                                mail.SaveAs(strTempPreview1, rdoSaveAsType.olHTMLEmbeddedImages);
                                wB.Invoke((Action)(() => wB.Url = new Uri(@"file:///" + strTempPreview1)));
                                wB.Invoke((Action)(() => wB.Refresh()));
                                wB.Invoke((Action)(() => wB.Show()));
                            }

                            // The session is logged off after each preview, so it never stays open
                            // between double-clicks.
                            m_NS.Logoff();
                        }
                        catch (System.Exception ex)
                        {
                            // The handler logs off, writes the log and shows the error. Anything
                            // thrown while doing so is swallowed, so the preview failure is not
                            // turned into a second one.
                            try
                            {
                                if (m_NS != null && m_NS.LoggedOn)
                                {
                                    m_NS.Logoff();
                                }
                                WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                TopMostMessageBox.Show(ex.Message, "OST to PST Pro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                            catch (System.Exception ex1)
                            {
                            }
                        }
                    }
                    // The OST/PST branch opens the file for this one item and disposes it again at
                    // the end.
                    if (m_ViewType.Equals("OST/PST"))
                    {
                        try
                        {

                            strTempPreview = Path.Combine(m_TempDirectory, "Preview.html");
                            if (File.Exists(strTempPreview))
                            {
                                File.Delete(strTempPreview);
                            }
                            m_PS = PersonalStorage.FromFile(m_ViewFile, false);
                            // The row's entry ID is extracted from the file; an ID missing from
                            // the file throws into the catch below.
                            MapiMessage message = m_PS.ExtractMessage((string)row.Tag);

                            // Unlike the Outlook branch, these tests are exact and case-sensitive.
                            // For example "IPM.Contact.Custom" fails the contact test and is saved
                            // through the generic HTML path.
                            if (message.MessageClass == "IPM.Contact")
                            {
                                previewContact(message);
                            }
                            else
                            {
                                if (message.MessageClass == "IPM.Task")
                                {
                                    previewTask(message);
                                }
                                else
                                {
                                    if (message.MessageClass == "IPM.Appointment")
                                        previewCalendar(message);
                                    else
                                    {
                                        if (message.MessageClass == "IPM.Activity")
                                        {
                                            previewJournal(message);
                                        }
                                        else
                                        {
                                            if (message.MessageClass == "IPM.DistList")
                                            {
                                                previewDistList(message);
                                            }
                                            else
                                            {
                                                // Every other class is saved by Aspose as HTML with
                                                // the header written. Its resources are written out
                                                // as files rather than kept in the page, which is
                                                // why Preview_files is cleared beforehand.
                                                var saveOptions = new HtmlSaveOptions();
                                                saveOptions.MailMessageSaveType = MailMessageSaveType.HtmlFormat;
                                                saveOptions.HtmlFormatOptions = HtmlFormatOptions.WriteHeader;
                                                saveOptions.ResourceRenderingMode = ResourceRenderingMode.SaveToFile;

                                                message.Save(m_TempDirectory + "\\Preview.html", saveOptions);
                                            }
                                        }
                                    }
                                }
                            }
                            // All branches write to the same Preview.html, so a single navigation
                            // serves them all.
                            var strTempPreview1 = Path.Combine(m_TempDirectory, "Preview.html");
                            wB.Invoke((Action)(() => wB.Url = new Uri(@"file:///" + strTempPreview1)));
                            wB.Invoke((Action)(() => wB.Refresh()));
                            wB.Invoke((Action)(() => wB.Show()));
                            // Disposing here and nulling the field keeps the file from being held
                            // open between clicks; the catch does the same on failure.
                            m_PS.Dispose();
                            m_PS = null;
                        }
                        catch (System.Exception ex)
                        {
                            try
                            {
                                WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                if (m_PS != null)
                                {
                                    m_PS.Dispose();
                                    m_PS = null;
                                }
                                TopMostMessageBox.Show(ex.Message, "OST to PST Pro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                            catch (System.Exception ex1)
                            {
                            }
                        }
                    }
                }
            }
            catch (System.Exception es)
            {
                // Reached for errors outside the source branches, such as a bad cast of
                // m_ClickArgs or a failed cleanup of the old preview.
                try
                {
                    WriteLog(DateTime.Now.ToString() + "___" + es.Message + "\n" + es.StackTrace + "\n______________________________________\n\n\n");
                    TopMostMessageBox.Show(es.Message, "OST to PST Pro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                catch (System.Exception ex1)
                {
                }
            }
        }
        /// <summary>
        /// Steps one page back from the page shown, working only from the paging fields. It needs
        /// m_LastAddition to hold the size of the current page, as showPage sets it. For example,
        /// with m_ViewInitial 2000, m_ViewLast 3000 and m_LastAddition 1000, the fields become
        /// 1000, 2000 and 1000. With m_ViewInitial 1000, m_ViewLast 1500 and m_LastAddition 500, it
        /// falls back to the first page: 0, 1000 and 1000. Each source branch repeats this
        /// arithmetic and then lists the page.
        /// </summary>
        public void backItems()
        {
            try
            {
                // An empty view type means no folder has been viewed, so the grid is left as it
                // is.
                if (!m_ViewType.Equals(""))
                {
                    dataGridView1.Invoke((Action)(() => dataGridView1.Rows.Clear()));
                    if (m_ViewType.Equals("Outlook"))
                    {
                        try
                        {
                            if (m_NS != null && m_NS.LoggedOn)
                            {
                                m_NS.Logoff();
                            }
                            m_NS.Logon(m_ChoosedProfile);
                            RDOFolder folder = m_NS.GetStoreFromID(m_ViewStoreID).GetFolderFromID(m_ViewFolder);
                            // The total shown in the "items of" part of the label.
                            int iCount = folder.Items.Count;
                            // The test amounts to m_ViewInitial < 2000, meaning the page before
                            // the current one is the first. Back is disabled and the start is
                            // reset to 0.
                            if ((m_ViewInitial - 1000) < 1000)
                            {
                                buttonBack.Invoke((Action)(() => buttonBack.Enabled = false));
                                buttonForward.Invoke((Action)(() => buttonForward.Enabled = true));
                                m_ViewInitial = 0;
                                // Subtracting the current page's size gives the end of the
                                // previous page. m_LastAddition then becomes 1000, because every
                                // page before the last one is full.
                                m_ViewLast -= m_LastAddition;
                                m_LastAddition = 1000;
                                labelCountShow.Invoke((Action)(() => labelCountShow.Text = "1 to " + m_ViewLast.ToString() + " items of " + iCount.ToString()));
                            }
                            else
                            {
                                buttonForward.Invoke((Action)(() => buttonForward.Enabled = true));
                                m_ViewInitial -= 1000;
                                m_ViewLast -= m_LastAddition;
                                m_LastAddition = 1000;
                                labelCountShow.Invoke((Action)(() => labelCountShow.Text = (m_ViewInitial + 1).ToString() + " to " + m_ViewLast.ToString() + " items of " + iCount.ToString()));
                            }
                            RDOItems Items = folder.Items;
                            // The zero-based start is mapped onto item positions start+1 through
                            // m_ViewLast, the same mapping that listPage uses.
                            for (int j = m_ViewInitial + 1; j <= m_ViewLast; j++)
                            {
                                var repeat = false;
                                do
                                {
                                    repeat = false;
                                    // The item is fetched again on each retry, so a repeated
                                    // attempt reads it afresh.
                                    var mail = Items[j];
                                    try
                                    {
                                        toAddOutlookMSG(mail, funToReturnViewType(folder, "outlook"));
                                    }
                                    catch (Exception ex)
                                    {
                                        try
                                        {
                                            WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                            // An error whose message mentions memory, in any case,
                                            // makes the same item be tried again with no limit.
                                            // Any other error is logged and the item is skipped.
                                            if (ex.Message.ToUpper().Contains("MEMORY"))
                                            {
                                                repeat = true;
                                            }
                                        }
                                        catch (System.Exception ex1)
                                        {
                                        }
                                    }
                                } while (repeat == true);
                            }
                            // The session is logged off once the whole page is listed.
                            m_NS.Logoff();
                        }
                        catch (System.Exception ex)
                        {
                            try
                            {
                                if (m_NS != null && m_NS.LoggedOn)
                                {
                                    m_NS.Logoff();
                                }
                                WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                TopMostMessageBox.Show(ex.Message, "OST to PST Pro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                            catch (System.Exception ex1)
                            {
                            }
                        }
                    }
                    if (m_ViewType.Equals("OST/PST"))
                    {
                        try
                        {
                            m_PS = PersonalStorage.FromFile(m_ViewFile, false);

                            // Finds the top-level folder that is, or contains, the viewed folder.
                            // AddTreeViewNodes then adds any of its folders the tree lacks and
                            // keeps the nodes already there. Only the first match is used.
                            var folders = m_PS.RootFolder.GetSubFolders();
                            foreach (var subFolder in folders)
                            {
                                if (subFolder != null)
                                {
                                    if (subFolder.EntityIdStr == m_ViewFolder)
                                    {
                                        AddTreeViewNodes(subFolder);
                                        break;
                                    }
                                    else if (isSubFolderAvailable(subFolder, m_ViewFolder))
                                    {
                                        AddTreeViewNodes(subFolder);
                                        break;
                                    }
                                }
                            }

                            FolderInfo pstFolderInfo = null;
                            // If the ID isn't found, the out value stays null and nothing is
                            // listed; the grid remains cleared.
                            m_PS.TryToGetFolderById(m_ViewFolder, out pstFolderInfo);
                            if (pstFolderInfo != null)
                            {
                                if (pstFolderInfo.ContentCount > 0)
                                {
                                    var BoundaryCount = pstFolderInfo.ContentCount - pstFolderInfo.SubFolderCount;
                                    // The label shows the viewed folder's own item count.
                                    int tempCount = pstFolderInfo.SubFolderCount + BoundaryCount, iCount = pstFolderInfo.ContentCount;
                                    if ((m_ViewInitial - 1000) < 1000)
                                    {
                                        buttonBack.Invoke((Action)(() => buttonBack.Enabled = false));
                                        buttonForward.Invoke((Action)(() => buttonForward.Enabled = true));
                                        m_ViewInitial = 0;
                                        m_ViewLast -= m_LastAddition;
                                        m_LastAddition = 1000;
                                        labelCountShow.Invoke((Action)(() => labelCountShow.Text = "1 to " + m_ViewLast.ToString() + " items of " + iCount.ToString()));
                                    }
                                    else
                                    {
                                        buttonForward.Invoke((Action)(() => buttonForward.Enabled = true));
                                        m_ViewInitial -= 1000;
                                        m_ViewLast -= m_LastAddition;
                                        m_LastAddition = 1000;
                                        labelCountShow.Invoke((Action)(() => labelCountShow.Text = (m_ViewInitial + 1).ToString() + " to " + m_ViewLast.ToString() + " items of " + iCount.ToString()));
                                    }

                                    // Reads up to 1000 entries starting at the zero-based
                                    // m_ViewInitial.
                                    List<MessageInfo> messageInfoCollection = pstFolderInfo.GetContents(m_ViewInitial, 1000);
                                    foreach (MessageInfo messageInfo in messageInfoCollection)
                                    {
                                        // The view type is worked out from the folder, so contact
                                        // folders get contact columns.
                                        toAddPSTMSG(messageInfo, funToReturnViewType(pstFolderInfo, "pst"));
                                    }
                                }

                            }
                            // The storage is released after listing, as every operation in this
                            // class does.
                            m_PS.Dispose();
                            m_PS = null;
                        }
                        catch (System.Exception ex)
                        {
                            try
                            {
                                WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                if (m_PS != null)
                                {
                                    m_PS.Dispose();
                                    m_PS = null;
                                }
                                TopMostMessageBox.Show(ex.Message, "OST to PST Pro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                            catch (System.Exception ex1)
                            {
                            }
                        }
                    }
                    if (m_ViewType.Equals("OLM"))
                    {
                        try
                        {
                            m_OLM = OlmStorage.FromFile(m_ViewFile);

                            OlmFolder folder = null;
                            // "INBOX" is looked up directly by name; any other folder is reached
                            // through its backslash path.
                            if (m_ViewFolder == "INBOX")
                            {
                                folder = m_OLM.GetFolder(m_ViewFolder, true);
                            }
                            else
                            {
                                // The path is followed one name at a time: the first name from the
                                // top of the file, each next one inside the folder found so far.
                                // For example, a FolderId of "Inbox\Sub" with an empty RootID
                                // looks up "Inbox" and then "Sub" inside it. Empty names are not
                                // removed here, unlike in FindOlmFolder.
                                var combined = m_ViewRootID + m_ViewFolder;
                                string[] folders = combined.Split('\\');
                                foreach (var subFolder in folders)
                                {
                                    if (folder == null)
                                    {
                                        folder = m_OLM.GetFolder(subFolder, true);
                                    }
                                    else
                                    {
                                        folder = folder.GetSubFolder(subFolder, true);
                                    }
                                }
                            }
                            // A path that resolves to nothing leaves folder null; the
                            // NullReferenceException goes to the catch below.
                            if (folder.MessageCount > 0)
                            {
                                int iCount = folder.MessageCount;
                                if ((m_ViewInitial - 1000) < 1000)
                                {
                                    buttonBack.Invoke((Action)(() => buttonBack.Enabled = false));
                                    buttonForward.Invoke((Action)(() => buttonForward.Enabled = true));
                                    m_ViewInitial = 0;
                                    m_ViewLast -= m_LastAddition;
                                    m_LastAddition = 1000;
                                    labelCountShow.Invoke((Action)(() => labelCountShow.Text = "1 to " + m_ViewLast.ToString() + " items of " + iCount.ToString()));
                                }
                                else
                                {
                                    buttonForward.Invoke((Action)(() => buttonForward.Enabled = true));
                                    m_ViewInitial -= 1000;
                                    m_ViewLast -= m_LastAddition;
                                    m_LastAddition = 1000;
                                    labelCountShow.Invoke((Action)(() => labelCountShow.Text = (m_ViewInitial + 1).ToString() + " to " + m_ViewLast.ToString() + " items of " + iCount.ToString()));
                                }

                                // Lists up to 1000 messages starting at the zero-based
                                // m_ViewInitial.
                                foreach (OlmMessageInfo msgInfo in folder.EnumerateMessages(m_ViewInitial, 1000))
                                {
                                    toAddOLMMSG(msgInfo);
                                }
                            }
                            m_OLM.Dispose();
                            m_OLM = null;
                        }
                        catch (System.Exception ex)
                        {
                            try
                            {
                                WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                if (m_OLM != null)
                                {
                                    m_OLM.Dispose();
                                    m_OLM = null;
                                }
                                TopMostMessageBox.Show(ex.Message, "OST to PST Pro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                            catch (System.Exception ex1)
                            {
                            }
                        }
                    }
                }
            }
            catch (System.Exception es)
            {
                // This outer handler only shows the error and writes no log entry.
                TopMostMessageBox.Show(es.Message, "OST to PST Pro", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Set by the grid's double-click handler just before CellDoubleClick reads it.
        /// </summary>
        public static EventArgs m_ClickArgs;
        /// <summary>
        /// Set by the tree's AfterSelect handler just before ViewNode reads it.
        /// </summary>
        public static TreeViewEventArgs m_SelectArgs;
        /// <summary>
        /// The profile name that every Logon call in this class uses.
        /// </summary>
        public static string m_ChoosedProfile = "";
        /// <summary>
        /// While true, selecting a node does not view it; treeView1_AfterSelect checks this flag.
        /// </summary>
        public static bool m_boolRemoving = false;
        public static TreeNode m_ToremoveNode;
        // What the grid shows: the kind of source ("Outlook", "OST/PST" or "OLM", "" for nothing),
        // its file or profile, and the viewed folder's ids.
        public static string m_ViewType = "";
        public static string m_ViewFile = "";
        public static string m_ViewFolder = "";
        public static string m_ViewStoreID = "";
        public static string m_ViewRootID = "";
        /// <summary>
        /// The folder under the user's temp path that holds Preview.html, Preview_files and
        /// Log.txt. The constructor creates it.
        /// </summary>
        public static string m_TempDirectory = Path.Combine(Path.GetTempPath(), "OST to PST Pro");
        // The checked folders and their source roots that the export and extraction dialogs read.
        public static List<TreeNode> m_List;
        public static List<TreeNode> m_ListRoot;
        public static string m_Choosed = "";
        public bool m_bLoadingProfile = false;
        /// <summary>
        /// One session shared by every Outlook operation. Each operation logs on before its work
        /// and off after it.
        /// </summary>
        public RDOSession m_NS = new RDOSession();
        /// <summary>
        /// Each of these two fields holds an open file only while an operation runs and is null
        /// otherwise. reportSourceError disposes whichever is left open after a failure.
        /// </summary>
        public PersonalStorage m_PS;
        public OlmStorage m_OLM;
        // The page shown: the zero-based start, the end, and how many items the last step listed.
        public int m_ViewInitial = 0;
        public int m_ViewLast = 0;
        /// <summary>
        /// For example, after showPage(1000, 2500, …) the three fields are 1000, 2000 and 1000;
        /// after showPage(2000, 2500, …) they are 2000, 2500 and 500.
        /// </summary>
        public int m_LastAddition = 0;

        public MainFormCustom()
        {
            InitializeComponent();
            // CreateDirectory does nothing if the folder already exists, so opening the form a
            // second time does not fail.
            Directory.CreateDirectory(m_TempDirectory);
        }

        public void WriteLog(string text)
        {
            try
            {
                // AppendAllText creates Log.txt on the first call and adds to its end afterwards.
                File.AppendAllText(Path.Combine(m_TempDirectory, "Log.txt"), text);
            }
            catch (Exception)
            {
                // A log that can't be written must not stop the job that reports to it.
            }
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The using block disposes the dialog once the modal call returns.
            using (PelviNia.FrmAbout about = new PelviNia.FrmAbout())
            {
                about.ShowDialog(this);
            }
        }

        /// <summary>
        /// Logs on to the chosen profile and adds one root node per store, with its folders below.
        /// It runs on the worker thread of Configure Outlook, so the tree is reached through Invoke.
        /// </summary>
        public void ConfRedemption()
        {
            try
            {
                // Stores are listed through a session logged on to the chosen profile, and it is
                // logged off again at the end.
                m_NS.Logon(m_ChoosedProfile);
                foreach (RDOStore store in m_NS.Stores)
                {
                    TreeNode root = new TreeNode(store.Name);
                    // StoreId and RootID both take the store's entry ID, while FolderId is the
                    // store's root folder. This lets a root node be viewed like any other Outlook
                    // folder.
                    root.Tag = new FolderIdGetSet { Type = "Outlook", Path = m_ChoosedProfile, RootID = store.EntryID, StoreId = store.EntryID, FolderId = store.RootFolder.EntryID };
                    // The whole subtree is built before the root joins the tree, so it reaches the
                    // control in one Invoke.
                    addOutlookNodes(root, store.RootFolder);
                    treeView1.Invoke((Action)(() => treeView1.Nodes.Add(root)));
                }
                m_NS.Logoff();
            }
            catch (Exception ex)
            {
                if (m_NS.LoggedOn)
                {
                    m_NS.Logoff();
                }
                WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                TopMostMessageBox.Show(ex.Message, "OST to PST Pro", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Builds nodes depth first. Every child copies its parent's profile path, root ID and
        /// store ID, and keeps its own folder entry ID.
        /// </summary>
        private void addOutlookNodes(TreeNode parent, RDOFolder folder)
        {
            FolderIdGetSet parentTag = (FolderIdGetSet)parent.Tag;
            foreach (RDOFolder subFolder in folder.Folders)
            {
                TreeNode node = new TreeNode(subFolder.Name);
                node.Tag = new FolderIdGetSet { Type = "Outlook", Path = parentTag.Path, RootID = parentTag.RootID, StoreId = parentTag.StoreId, FolderId = subFolder.EntryID };
                parent.Nodes.Add(node);
                addOutlookNodes(node, subFolder);
            }
        }

        public void ExpandingNode(TreeNode node)
        {
            // Invoke lets callers on other threads expand a node safely.
            treeView1.Invoke((Action)(() => node.Expand()));
        }

        private void toolStripMenuItemAddFile_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                // One filter entry covers all three kinds of file; the extension then decides
                // which library opens it.
                dialog.Filter = "Outlook data files (*.ost;*.pst;*.olm)|*.ost;*.pst;*.olm";
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    AddFileSource(dialog.FileName);
                }
            }
        }

        /// <summary>
        /// Adds an OST, PST or OLM file as a root node with its folders below. The first source put
        /// into an empty tree is selected, listed and expanded, as after Configure Outlook.
        /// </summary>
        public void AddFileSource(string file)
        {
            try
            {
                // OLM files get the type "OST/PST" as well; ViewNode tells them apart by the
                // ".olm" extension of Path. This method touches controls directly, so it must run
                // on the UI thread, as it does from the menu click.
                TreeNode root = new TreeNode(Path.GetFileName(file));
                root.Tag = new FolderIdGetSet { Type = "OST/PST", Path = file, RootID = file, FolderId = "" };
                // The extension test ignores case, so "MAIL.OLM" counts as OLM too.
                if (file.EndsWith(".olm", StringComparison.OrdinalIgnoreCase))
                {
                    m_OLM = OlmStorage.FromFile(file);
                    foreach (OlmFolder folder in m_OLM.FolderHierarchy)
                    {
                        // Each top-level OLM folder starts with an empty path, and addOlmNodes
                        // builds the paths below it.
                        addOlmNodes(root, folder, "");
                    }
                    m_OLM.Dispose();
                    m_OLM = null;
                }
                else
                {
                    // The root node gets the ID of the file's root folder. Its top-level folders
                    // are then added beneath it.
                    m_PS = PersonalStorage.FromFile(file, false);
                    ((FolderIdGetSet)root.Tag).FolderId = m_PS.RootFolder.EntityIdStr;
                    foreach (FolderInfo folder in m_PS.RootFolder.GetSubFolders())
                    {
                        AddTreeViewNodes(folder, root);
                    }
                    m_PS.Dispose();
                    m_PS = null;
                }
                // Recorded before the Add so that only the first source added to the tree is
                // selected automatically.
                bool wasEmpty = treeView1.Nodes.Count == 0;
                treeView1.Nodes.Add(root);
                panelMainBack.Visible = false;
                panelMainLower.Visible = true;
                sToolStripMenuItem.Enabled = true;
                toolStripMenuItemExport.Enabled = true;
                // The button shows how many sources the tree now holds.
                buttonRemoveAll.Text = "Remove All [" + funToGetRootCount().ToString() + "]";
                if (wasEmpty)
                {
                    // Setting SelectedNode raises AfterSelect, which calls ViewNode. For a file's
                    // root that clears the grid and shows "0 to 0 items of 0".
                    treeView1.SelectedNode = root;
                    ExpandingNode(root);
                }
            }
            catch (Exception ex)
            {
                reportSourceError(ex);
            }
        }

        // After a source failed to load: closes the files left open, then logs and shows the error.
        private void reportSourceError(Exception ex)
        {
            if (m_PS != null)
            {
                m_PS.Dispose();
                m_PS = null;
            }
            if (m_OLM != null)
            {
                m_OLM.Dispose();
                m_OLM = null;
            }
            WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
            TopMostMessageBox.Show(ex.Message, "OST to PST Pro", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Adds the folder and those below it to the tree, under parent or else under the root node
        /// of the viewed file, skipping the folders that the tree already holds.
        /// </summary>
        public void AddTreeViewNodes(FolderInfo folder, TreeNode parent = null)
        {
            // Without a parent, the root node whose Path equals m_ViewFile is used. If no such
            // root exists, nothing is added.
            if (parent == null)
            {
                parent = treeView1.Nodes.Cast<TreeNode>().FirstOrDefault(n => ((FolderIdGetSet)n.Tag).Path == m_ViewFile);
                if (parent == null)
                {
                    return;
                }
            }
            FolderIdGetSet parentTag = (FolderIdGetSet)parent.Tag;
            // An existing child with the same folder ID is reused rather than duplicated. The
            // recursion therefore only fills in folders that are missing, which lets backItems
            // call this on a tree that is already built.
            TreeNode node = parent.Nodes.Cast<TreeNode>().FirstOrDefault(n => ((FolderIdGetSet)n.Tag).FolderId == folder.EntityIdStr);
            if (node == null)
            {
                node = new TreeNode(folder.DisplayName);
                node.Tag = new FolderIdGetSet { Type = "OST/PST", Path = parentTag.Path, RootID = parentTag.RootID, FolderId = folder.EntityIdStr };
                parent.Nodes.Add(node);
            }
            foreach (FolderInfo subFolder in folder.GetSubFolders())
            {
                AddTreeViewNodes(subFolder, node);
            }
        }

        /// <summary>Whether the folder with this id stands anywhere below folder.</summary>
        public bool isSubFolderAvailable(FolderInfo folder, string id)
        {
            // The search goes depth first and stops at the first match. A folder with no
            // subfolders gives false.
            foreach (FolderInfo subFolder in folder.GetSubFolders())
            {
                if (subFolder.EntityIdStr == id || isSubFolderAvailable(subFolder, id))
                {
                    return true;
                }
            }
            return false;
        }

        // An OLM folder node holds its backslash path in FolderId (RootID stays empty), as backItems walks it.
        private void addOlmNodes(TreeNode parent, OlmFolder folder, string path)
        {
            // For example, "Inbox" at the top gets FolderId "Inbox", and its child "Sub" gets
            // "Inbox\Sub". The type stays "OST/PST", as for the root node.
            TreeNode node = new TreeNode(folder.Name);
            node.Tag = new FolderIdGetSet { Type = "OST/PST", Path = ((FolderIdGetSet)parent.Tag).Path, RootID = "", FolderId = path + folder.Name };
            parent.Nodes.Add(node);
            foreach (OlmFolder subFolder in folder.SubFolders)
            {
                addOlmNodes(node, subFolder, path + folder.Name + "\\");
            }
        }

        /// <summary>The OLM folder at the backslash path: the first name from the top, each next one below it.</summary>
        public static OlmFolder FindOlmFolder(OlmStorage olm, string path)
        {
            OlmFolder folder = null;
            // Empty names are dropped, so leading or doubled backslashes don't matter. An empty
            // path returns null, and listPage then fails on the null folder inside its catch.
            foreach (string name in path.Split(new[] { '\\' }, StringSplitOptions.RemoveEmptyEntries))
            {
                folder = folder == null ? olm.GetFolder(name, true) : folder.GetSubFolder(name, true);
            }
            return folder;
        }

        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // While a node is being removed, selection changes are ignored.
            if (!m_boolRemoving)
            {
                m_SelectArgs = e;
                ViewNode();
            }
        }

        private void treeView1_AfterCheck(object sender, TreeViewEventArgs e)
        {
            // Only root nodes are inspected; a checked folder below an unchecked root leaves image
            // 0.
            buttonRemoveAll.ImageIndex = treeView1.Nodes.Cast<TreeNode>().Any(n => n.Checked) ? 1 : 0;
        }

        /// <summary>
        /// Views the node that m_SelectArgs holds: sets the m_View* fields from its FolderIdGetSet
        /// and lists the first page of its items. A file's root node lists nothing.
        /// </summary>
        public void ViewNode()
        {
            // The fields are set before listing because listPage, backItems and CellDoubleClick
            // all read them.
            TreeNode node = m_SelectArgs.Node;
            FolderIdGetSet tag = (FolderIdGetSet)node.Tag;
            // Outlook nodes keep their type. Otherwise an ".olm" path means OLM, and every other
            // file means OST/PST.
            m_ViewType = tag.Type == "Outlook" ? "Outlook" : tag.Path.EndsWith(".olm", StringComparison.OrdinalIgnoreCase) ? "OLM" : "OST/PST";
            m_ViewFile = tag.Path;
            m_ViewFolder = tag.FolderId;
            m_ViewStoreID = tag.StoreId;
            m_ViewRootID = tag.RootID;
            labelViewedFolder.Invoke((Action)(() => labelViewedFolder.Text = "Viewed Folder : " + node.Text));
            // A file's root node is not listed: the grid is cleared and showPage(0, 0, …) disables
            // Back and Forward. Outlook roots have Type "Outlook" and are listed like any folder.
            if (tag.Type == "OST/PST" && node.Level == 0)
            {
                dataGridView1.Invoke((Action)(() => dataGridView1.Rows.Clear()));
                showPage(0, 0, "Note");
                return;
            }
            listPage(0);
        }

        private void buttonForward_Click(object sender, EventArgs e)
        {
            // Moves to the next page. Forward is enabled only when items remain past m_ViewLast.
            listPage(m_ViewInitial + 1000);
        }

        private void buttonBack_Click(object sender, EventArgs e)
        {
            // Back uses backItems, which works the previous page out from the current fields
            // instead of passing a start to listPage.
            backItems();
        }

        /// <summary>
        /// Lists the page of up to 1000 items from the zero-based start on in the viewed folder,
        /// opening and closing its source as backItems does.
        /// </summary>
        private void listPage(int start)
        {
            try
            {
                // The grid is cleared before any source is opened, so a failure leaves it empty.
                dataGridView1.Invoke((Action)(() => dataGridView1.Rows.Clear()));
                if (m_ViewType.Equals("Outlook"))
                {
                    if (m_NS.LoggedOn)
                    {
                        m_NS.Logoff();
                    }
                    // showPage must run before the loop, because it sets the m_ViewInitial and
                    // m_ViewLast that the loop reads. Positions start+1 through m_ViewLast are
                    // then read; unlike backItems, a failing item is not retried.
                    m_NS.Logon(m_ChoosedProfile);
                    RDOFolder folder = m_NS.GetStoreFromID(m_ViewStoreID).GetFolderFromID(m_ViewFolder);
                    string viewType = funToReturnViewType(folder, "outlook");
                    RDOItems items = folder.Items;
                    showPage(start, items.Count, viewType);
                    for (int j = m_ViewInitial + 1; j <= m_ViewLast; j++)
                    {
                        toAddOutlookMSG(items[j], viewType);
                    }
                    m_NS.Logoff();
                }
                else if (m_ViewType.Equals("OST/PST"))
                {
                    m_PS = PersonalStorage.FromFile(m_ViewFile, false);
                    FolderInfo folder = null;
                    // An unknown ID leaves folder null, and the next use of it throws into the
                    // catch.
                    m_PS.TryToGetFolderById(m_ViewFolder, out folder);
                    string viewType = funToReturnViewType(folder, "pst");
                    showPage(start, folder.ContentCount, viewType);
                    // m_LastAddition, set by showPage, limits the read to the items that remain on
                    // this page.
                    foreach (MessageInfo messageInfo in folder.GetContents(m_ViewInitial, m_LastAddition))
                    {
                        toAddPSTMSG(messageInfo, viewType);
                    }
                    m_PS.Dispose();
                    m_PS = null;
                }
                else if (m_ViewType.Equals("OLM"))
                {
                    m_OLM = OlmStorage.FromFile(m_ViewFile);
                    // OLM folders are always given the view type "Note", so the grid keeps its
                    // mail column titles.
                    OlmFolder folder = FindOlmFolder(m_OLM, m_ViewRootID + m_ViewFolder);
                    showPage(start, folder.MessageCount, "Note");
                    foreach (OlmMessageInfo msgInfo in folder.EnumerateMessages(m_ViewInitial, m_LastAddition))
                    {
                        toAddOLMMSG(msgInfo);
                    }
                    m_OLM.Dispose();
                    m_OLM = null;
                }
            }
            catch (Exception ex)
            {
                // The session is logged off here; reportSourceError then disposes any file left
                // open and reports the error.
                if (m_NS.LoggedOn)
                {
                    m_NS.Logoff();
                }
                reportSourceError(ex);
            }
        }

        /// <summary>
        /// Sets the paging fields for the page from start on in a folder of count items, the
        /// "1 to N items of M" label, Back and Forward, and the grid's column titles.
        /// </summary>
        private void showPage(int start, int count, string viewType)
        {
            m_ViewInitial = start;
            // The page size is what remains after start, capped at 1000 and never below 0. For
            // example, start 2000 with count 2500 gives 500 and an end of 2500, so Forward is
            // disabled. A start past count gives 0, and the end then equals start.
            m_LastAddition = Math.Max(0, Math.Min(1000, count - start));
            m_ViewLast = start + m_LastAddition;
            // With count 0 the label reads "0 to 0 items of 0" rather than starting at 1. Start
            // 1000 with count 2500 reads "1001 to 2000 items of 2500".
            string text = (count == 0 ? 0 : start + 1).ToString() + " to " + m_ViewLast.ToString() + " items of " + count.ToString();
            // The text and the flag are worked out before the Invoke calls, so the lambdas capture
            // finished values.
            bool contacts = viewType == "Contact";
            buttonBack.Invoke((Action)(() => buttonBack.Enabled = start > 0));
            buttonForward.Invoke((Action)(() => buttonForward.Enabled = m_ViewLast < count));
            labelCountShow.Invoke((Action)(() => labelCountShow.Text = text));
            dataGridView1.Invoke((Action)(() =>
            {
                // Contact folders show Name and Email Address with a blank third title, matching
                // the cells that toAddOutlookMSG and toAddPSTMSG add for contacts.
                ColumnFrom.HeaderText = contacts ? "Name" : "From";
                ColumnSubject.HeaderText = contacts ? "Email Address" : "Subject";
                ColumnDate.HeaderText = contacts ? "" : "Date";
            }));
        }

        /// <summary>
        /// The kind of items that the folder holds, from its container class ("IPF.Contact" gives
        /// "Contact"). Both libraries ("outlook", "pst") name the folder's class ContainerClass.
        /// </summary>
        public string funToReturnViewType(dynamic folder, string source)
        {
            // The folder is read through dynamic because it is an RDOFolder or a FolderInfo. A
            // null class becomes "". For example "IPF.Appointment" gives "Appointment"; a class
            // without the "IPF." prefix gives "Note".
            string containerClass = (string)folder.ContainerClass ?? "";
            return containerClass.StartsWith("IPF.") ? containerClass.Substring(4) : "Note";
        }

        public void toAddOutlookMSG(RDOMail mail, string viewType)
        {
            // The "as" cast gives null for items that aren't contacts, so such items in a contact
            // folder still get the mail columns.
            RDOContactItem contact = mail as RDOContactItem;
            if (viewType == "Contact" && contact != null)
            {
                addRow(mail.EntryID, contact.DisplayName, contact.EmailAddress, "");
            }
            else
            {
                // Cells go in the same order as the From, Subject and Date column titles.
                addRow(mail.EntryID, mail.SenderName, mail.Subject, mail.ReceivedTime.ToString());
            }
        }

        public void toAddPSTMSG(MessageInfo messageInfo, string viewType)
        {
            // Only in contact folders is each item extracted in full, once per row, to read its
            // name and address. Elsewhere the summary fields of MessageInfo are used. The
            // extraction needs m_PS to be open, as it is while listPage or backItems runs.
            MapiContact contact = viewType == "Contact" ? m_PS.ExtractMessage(messageInfo.EntryIdString).ToMapiMessageItem() as MapiContact : null;
            if (contact != null)
            {
                addRow(messageInfo.EntryIdString, contact.DisplayName, contact.EmailAddress, "");
            }
            else
            {
                addRow(messageInfo.EntryIdString, messageInfo.SenderName, messageInfo.Subject, messageInfo.Date.ToString());
            }
        }

        public void toAddOLMMSG(OlmMessageInfo msgInfo)
        {
            // OLM rows always use the sender, subject and date columns.
            addRow(msgInfo.EntryId, msgInfo.SenderName, msgInfo.Subject, msgInfo.Date.ToString());
        }

        // One grid row; its Tag is the item's entry id, which CellDoubleClick opens.
        private void addRow(string entryId, params object[] cells)
        {
            dataGridView1.Invoke((Action)(() =>
            {
                // Rows.Add returns the new row's index. The Tag is set within the same Invoke, so
                // the row and its ID are never seen apart.
                int index = dataGridView1.Rows.Add(cells);
                dataGridView1.Rows[index].Tag = entryId;
            }));
        }

        private void dataGridView1_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Stores the arguments first, because CellDoubleClick reads them from the static field
            // rather than from a parameter.
            m_ClickArgs = e;
            CellDoubleClick();
        }

        /// <summary>
        /// Writes Preview.html in previewTask's page style: a header line for each
        /// name and value pair whose value is set, then the body.
        /// </summary>
        private void writePreview(string body, params string[] fields)
        {
            // StreamWriter overwrites any earlier Preview.html. The using block closes the file
            // even if writing fails.
            using (TextWriter tw = new StreamWriter(m_TempDirectory + "\\Preview.html"))
            {
                tw.WriteLine(m_PreviewHead);
                // fields holds alternating names and values. A trailing name without a value is
                // ignored; for example, five entries produce at most two lines.
                for (int i = 0; i + 1 < fields.Length; i += 2)
                {
                    // Null or empty values are left out, so an item shows only the fields it has.
                    if (!string.IsNullOrEmpty(fields[i + 1]))
                    {
                        // Names are written as they are; only values are HTML-encoded.
                        tw.WriteLine("<span class='headerLineTitle'>" + fields[i] + ":</span>" + "<span class='headerLineText'>" + System.Net.WebUtility.HtmlEncode(fields[i + 1]) + "</span>" + "<br/>");
                    }
                }
                if (body != null)
                {
                    // The body is encoded as plain text, and each newline becomes a line break in
                    // the page.
                    tw.WriteLine("<br/>" + System.Net.WebUtility.HtmlEncode(body).Replace("\n", "<br/>"));
                }
                tw.WriteLine("</body></html>");
            }
        }

        public void previewContact(MapiMessage msg)
        {
            try
            {
                // A message that isn't a contact fails the cast; the error is shown but not
                // logged.
                MapiContact contact = (MapiContact)msg.ToMapiMessageItem();
                writePreview(contact.Body, "Name", contact.DisplayName, "Company", contact.CompanyName, "Email", contact.EmailAddress, "Business Phone", contact.BusinessTelephoneNumber);
            }
            catch (Exception ex)
            {
                TopMostMessageBox.Show(ex.Message, "OST to PST Pro", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        public void previewCalendar(MapiMessage msg)
        {
            try
            {
                MapiCalendar calendar = (MapiCalendar)msg.ToMapiMessageItem();
                // Dates are passed as strings and are never empty, so Start and End lines are
                // always written.
                writePreview(calendar.Body, "Subject", calendar.Subject, "Location", calendar.Location, "Start", calendar.StartDate.ToString(), "End", calendar.EndDate.ToString());
            }
            catch (Exception ex)
            {
                TopMostMessageBox.Show(ex.Message, "OST to PST Pro", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        public void previewJournal(MapiMessage msg)
        {
            try
            {
                MapiJournal journal = (MapiJournal)msg.ToMapiMessageItem();
                writePreview(journal.Body, "Subject", journal.Subject, "Start", journal.StartDate.ToString(), "End", journal.EndDate.ToString());
            }
            catch (Exception ex)
            {
                TopMostMessageBox.Show(ex.Message, "OST to PST Pro", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        public void previewDistList(MapiMessage msg)
        {
            try
            {
                // Each member becomes its own "Member" line reading "name <address>". The value is
                // HTML-encoded, so the angle brackets show as text.
                MapiDistributionList list = (MapiDistributionList)msg.ToMapiMessageItem();
                List<string> fields = new List<string> { "Name", list.DisplayName };
                foreach (MapiDistributionListMember member in list.Members)
                {
                    fields.Add("Member");
                    fields.Add(member.DisplayName + " <" + member.EmailAddress + ">");
                }
                // A null body writes no body section; the page lists only the name and members.
                writePreview(null, fields.ToArray());
            }
            catch (Exception ex)
            {
                TopMostMessageBox.Show(ex.Message, "OST to PST Pro", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>Every checked node, at any depth.</summary>
        public void FindCheckedNodes(List<TreeNode> list, TreeNodeCollection nodes)
        {
            // Nodes are added in preorder, a parent before its children, at any depth. A checked
            // parent and its checked children are all added. The list is appended to and never
            // cleared.
            foreach (TreeNode node in nodes)
            {
                if (node.Checked)
                {
                    list.Add(node);
                }
                FindCheckedNodes(list, node.Nodes);
            }
        }

        private void findRootNodes(List<TreeNode> list, TreeNodeCollection nodes, Func<string, bool> isType)
        {
            // Only the given collection is scanned, with no recursion, so only top-level nodes can
            // match. Every node's Tag must be a FolderIdGetSet, or the cast throws.
            foreach (TreeNode node in nodes)
            {
                if (isType(((FolderIdGetSet)node.Tag).Type))
                {
                    list.Add(node);
                }
            }
        }

        /// <summary>The roots of file sources.</summary>
        public void FindRootNodesForFile(List<TreeNode> list, TreeNodeCollection nodes)
        {
            // OLM roots also carry the type "OST/PST", so they are included here.
            findRootNodes(list, nodes, type => type == "OST/PST");
        }

        /// <summary>The roots of file sources, whose sizes count against the licence.</summary>
        public void FindRootNodesForSize(List<TreeNode> list, TreeNodeCollection nodes)
        {
            // Returns exactly the same roots as FindRootNodesForFile.
            FindRootNodesForFile(list, nodes);
        }

        /// <summary>The roots of folder sources.</summary>
        public void FindRootNodesForSizeSend(List<TreeNode> list, TreeNodeCollection nodes)
        {
            // The types are matched exactly and with case, against these three strings.
            findRootNodes(list, nodes, type => type == "EML Folder" || type == "MSG Folder" || type == "EMLX Folder");
        }

        /// <summary>The roots of MBOX sources.</summary>
        public void FindRootNodesForMBOX(List<TreeNode> list, TreeNodeCollection nodes)
        {
            findRootNodes(list, nodes, type => type.StartsWith("MBOX"));
        }

        /// <summary>The MBOX roots that are checked or have a checked node below them.</summary>
        public void FindCheckedNodesMboxFile(List<TreeNode> list, TreeNodeCollection nodes)
        {
            List<TreeNode> mboxRoots = new List<TreeNode>();
            FindRootNodesForMBOX(mboxRoots, nodes);
            // Narrows the MBOX roots down to those with something checked.
            FindCheckedRootNodesFile(list, mboxRoots);
        }

        /// <summary>The given roots that are checked or have a checked node below them.</summary>
        public void FindCheckedRootNodesFile(List<TreeNode> list, List<TreeNode> roots)
        {
            foreach (TreeNode root in roots)
            {
                // A fresh list per root is used only to test whether anything below that root is
                // checked.
                List<TreeNode> checkedBelow = new List<TreeNode>();
                FindCheckedNodes(checkedBelow, root.Nodes);
                if (root.Checked || checkedBelow.Count > 0)
                {
                    list.Add(root);
                }
            }
        }

        /// <summary>The bytes of the files of the given roots that are checked or have a checked node below them.</summary>
        public long FindCheckedRootNodesSize(List<TreeNode> roots)
        {
            List<TreeNode> checkedRoots = new List<TreeNode>();
            FindCheckedRootNodesFile(checkedRoots, roots);
            // Paths that aren't existing files, such as an Outlook profile name, are skipped. For
            // example, a checked 1 GB file and a 500 MB file with a checked subfolder add up to
            // 1.5 GB. Nothing checked gives 0.
            return checkedRoots.Select(n => ((FolderIdGetSet)n.Tag).Path).Where(File.Exists).Sum(path => new FileInfo(path).Length);
        }
    }
}
