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
        /// <summary>
        /// Builds a task preview in Preview.html from its subject, status, start and due dates,
        /// recurrence and HTML body. Nothing is written when Preview.html already exists, so the
        /// caller has to delete the previous preview first or the old page stays on screen.
        /// </summary>
        public void previewTask_TestReverse(dynamic msg)
        {
            try
            {
                Aspose.Email.Mapi.MapiTask task = (Aspose.Email.Mapi.MapiTask)msg.ToMapiMessageItem();
                string strTempPreview = m_TempDirectory + "\\Preview" + ".html";
                // This guard is what makes the method depend on the caller's cleanup, because an
                // existing file is kept as it is and never overwritten.
                if (File.Exists(strTempPreview) == false)
                {
                    TextWriter tw = new StreamWriter(strTempPreview);
                    // The two media blocks define the same classes. The only difference is
                    // pageHeader, which is hidden on screen and shown when printing.
                    string html = "<html><head><meta charset=\"utf-8\"><style type=\"text/css\">" +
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
                    tw.WriteLine(html);

                    if (task.Subject != null)
                    {
                        // The subject is HTML-encoded so that angle brackets or ampersands in it
                        // cannot break the markup. The date fields below are inserted without
                        // encoding.
                        string subject = "<span class='headerLineTitle'>Subject:</span>" + "<span class='headerLineText'>" + System.Net.WebUtility.HtmlEncode(task.Subject) + "" + "</span>"
                            + "<br/>";
                        tw.WriteLine(subject);
                    }
                    // Only these five statuses produce a Status line. Any other value leaves the
                    // line out entirely.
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
                    // ToLongDateString never returns null, so this test always passes and the
                    // Start Date line is always written, even for an unset date.
                    if (task.StartDate.ToLongDateString() != null)
                    {
                        string startdate = "<span class='headerLineTitle'>Start Date:</span>" + "<span class='headerLineText'>" + task.StartDate.ToLongDateString() + "" + "</span>"
                            + "<br/>";
                        tw.WriteLine(startdate);
                    }
                    // As with the start date, this test always passes, so the End Date line is
                    // always written.
                    if (task.DueDate.ToLongDateString() != null)
                    {
                        string enddate = "<span class='headerLineTitle'>End Date:</span>" + "<span class='headerLineText'>" + task.DueDate.ToLongDateString() + "" + "</span>"
                            + "<br/>";
                        tw.WriteLine(enddate);
                    }
                    // A non-null Recurrence is reported only as "Yes". The pattern itself is not
                    // shown.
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
                    // The closing tags are written before the task body, so BodyHtml ends up after
                    // </body></html> and relies on the browser tolerating content after the
                    // document end.
                    html = "</body></html>";
                    tw.WriteLine(html);
                    if (task.BodyHtml != null)
                    {
                        tw.WriteLine(task.BodyHtml);
                    }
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
        /// arguments stored in m_allbases, uses the row Tag as the entry ID, and picks the renderer
        /// from m_ViewType ("Outlook" or "OST/PST").
        /// </summary>
        public void Celldualclick()
        {
            try
            {
                // The cast throws if m_allbases holds anything other than cell event arguments,
                // and the outer catch then reports it.
                var r = (DataGridViewCellEventArgs)m_allbases;
                // RowIndex is -1 when the click lands on the column header, so there is no item to
                // show.
                if (r.RowIndex == -1)
                {
                    return;
                }
                DataGridViewRow row = dataGridView1.Rows[r.RowIndex];

                if (row != null)
                {
                    var strTempPreview = Path.Combine(m_TempDirectory, "Preview" + ".html");
                    var strTempPreviewFolder = Path.Combine(m_TempDirectory, "Preview" + "_files");
                    // Both the preview page and its companion "_files" folder are removed so that
                    // no resource from the previous item is mixed into the new preview.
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
                            // Attributes are reset to Normal before each delete because
                            // File.Delete fails on read-only files. Directory.Delete without
                            // recursion needs the folder to be empty, so it only works when the
                            // folder holds files and no subfolders.
                            fi.Attributes = FileAttributes.Normal;
                            File.Delete(file);
                        }
                        Directory.Delete(strTempPreviewFolder);
                    }

                    if (m_ViewType.Equals("Outlook"))
                    {
                        try
                        {
                            // The session is logged off and then logged on again with the chosen
                            // profile on every click, so each preview starts from a fresh session.
                            if (m_NS != null && m_NS.LoggedOn)
                            {
                                m_NS.Logoff();
                            }
                            m_NS.Logon(m_ChoosedProfile);
                            RDOMail mail = m_NS.GetStoreFromID(m_ViewStoreID).GetMessageFromID((string)row.Tag);

                            // This repeats the cleanup above, so the target path is also empty
                            // right after logon.
                            var strTempPreview1 = Path.Combine(m_TempDirectory, "Preview" + ".html");
                            var strTempPreviewFolder1 = Path.Combine(m_TempDirectory, "Preview" + "_files");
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

                            // Matching is an upper-cased substring test, so the order of the
                            // branches matters. For example, "IPM.TaskRequest" also contains
                            // "IPM.TASK", which means the task-request branch must stay above the
                            // task branch, and any class containing "IPM.NOTE" is caught by the
                            // first branch.
                            if (mail.MessageClass.ToUpper().Contains("IPM.Note".ToUpper()))
                            {
                                mail.SaveAs(strTempPreview1, rdoSaveAsType.olHTMLEmbeddedImages);
                                // The browser control is updated through Invoke because this
                                // method may run off the UI thread. The three calls set the URL,
                                // refresh, and show the control in that order.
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
                                mail.SaveAs(strTempPreview1, rdoSaveAsType.olHTMLEmbeddedImages);
                                wB.Invoke((Action)(() => wB.Url = new Uri(@"file:///" + strTempPreview1)));
                                wB.Invoke((Action)(() => wB.Refresh()));
                                wB.Invoke((Action)(() => wB.Show()));
                            }

                            // The session is logged off after every preview. The catch below also
                            // logs off when the session is still logged on.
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
                                // The log entry holds the time, the message and the stack trace,
                                // followed by a separator line. Exceptions raised while logging or
                                // showing the message are swallowed so that the handler itself
                                // cannot throw.
                                WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                TopMostMessageBox.Show(ex.Message, "OST to PST Pro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                            catch (System.Exception ex1)
                            {
                            }
                        }
                    }
                    // This is a separate test rather than an else-if. Since m_ViewType holds one
                    // value, at most one branch runs.
                    if (m_ViewType.Equals("OST/PST"))
                    {
                        try
                        {

                            strTempPreview = Path.Combine(m_TempDirectory, "Preview" + ".html");
                            if (File.Exists(strTempPreview))
                            {
                                File.Delete(strTempPreview);
                            }
                            // The storage file is opened for each preview and disposed at the end.
                            // It is opened read-only (the second argument is false), and m_PS is
                            // cleared so that the catch knows whether something is left to
                            // dispose.
                            m_PS = PersonalStorage.FromFile(m_ViewFile, false);
                            Aspose.Email.Mapi.MapiMessage message = m_PS.ExtractMessage((string)row.Tag);

                            // Unlike the Outlook branch, these are exact and case-sensitive
                            // comparisons. Subclasses such as "IPM.Note.X" fall through to the
                            // generic HTML save.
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
                                                // The generic path writes header fields into the
                                                // page and saves embedded resources as separate
                                                // files. Those files are what the "_files" folder
                                                // cleanup above deals with.
                                                var saveOptions = new HtmlSaveOptions();
                                                saveOptions.MailMessageSaveType = MailMessageSaveType.HtmlFormat;
                                                saveOptions.HtmlFormatOptions = HtmlFormatOptions.WriteHeader;
                                                saveOptions.ResourceRenderingMode = ResourceRenderingMode.SaveToFile;

                                                message.Save(m_TempDirectory + "\\Preview" + ".html", saveOptions);
                                            }
                                        }
                                    }
                                }
                            }
                            // Every branch is expected to leave its output at this same path,
                            // because it is the only file loaded into the browser.
                            var strTempPreview1 = Path.Combine(m_TempDirectory, "Preview" + ".html");
                            wB.Invoke((Action)(() => wB.Url = new Uri(@"file:///" + strTempPreview1)));
                            wB.Invoke((Action)(() => wB.Refresh()));
                            wB.Invoke((Action)(() => wB.Show()));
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
        /// Steps the listing back by one page of 1000 items for the current view and refills the
        /// grid. It reloads from the source (profile, storage file, or OLM file) and disposes it
        /// again afterwards. An empty m_ViewType means nothing is open, so nothing happens.
        /// </summary>
        public void backItems()
        {
            try
            {
                if (!m_ViewType.Equals(""))
                {
                    // The grid is cleared first, so a failure further down leaves an empty grid
                    // rather than the previous page.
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
                            int iCount = folder.Items.Count;
                            // When the current start is below 2000, the previous page is the first
                            // one: the start is reset to 0 and Back is disabled. For example, a
                            // start of 1000 gives 0, which is below 1000, so the first page is
                            // shown.
                            if ((m_ViewInitial - 1000) < 1000)
                            {
                                buttonBack.Invoke((Action)(() => buttonBack.Enabled = false));
                                buttonForward.Invoke((Action)(() => buttonForward.Enabled = true));
                                m_ViewInitial = 0;
                                // The last forward step may have added fewer than 1000 rows.
                                // Subtracting m_LastAddition undoes exactly that step, and from
                                // here on a full page is assumed. For example, with rows 2001 to
                                // 2350 showing, m_LastAddition is 350 and m_ViewLast goes from
                                // 2350 to 2000.
                                m_ViewLast -= m_LastAddition;
                                m_LastAddition = 1000;
                                labelCountShow.Invoke((Action)(() => labelCountShow.Text = (1).ToString() + " to " + m_ViewLast.ToString() + " items of " + iCount.ToString()));
                            }
                            else
                            {
                                buttonForward.Invoke((Action)(() => buttonForward.Enabled = true));
                                // For example, with a start of 2000, the new start is 1000 and the
                                // label reads "1001 to 2000".
                                m_ViewInitial -= 1000;
                                m_ViewLast -= m_LastAddition;
                                m_LastAddition = 1000;
                                labelCountShow.Invoke((Action)(() => labelCountShow.Text = (m_ViewInitial + 1).ToString() + " to " + m_ViewLast.ToString() + " items of " + iCount.ToString()));
                            }
                            RDOItems Items = folder.Items;
                            // Redemption Items are indexed from 1, so the loop covers start+1
                            // through m_ViewLast inclusive.
                            for (int j = m_ViewInitial + 1; j <= m_ViewLast; j++)
                            {
                                var repeat = false;
                                do
                                {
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
                                            // A failure whose message mentions memory makes the
                                            // do-while retry the same index. Any other failure is
                                            // logged and the item is skipped.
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
                                var data = ex.Message;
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

                            // The tree is rebuilt from the top-level subfolder that is, or
                            // contains, the viewed folder. Only the first match is used.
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
                                    else if (isSubFolderAvailable_re(subFolder, m_ViewFolder))
                                    {
                                        AddTreeViewNodes(subFolder);
                                        break;
                                    }
                                }
                            }

                            FolderInfo pstFolderInfo = null;
                            // When the ID is not found, pstFolderInfo stays null and nothing is
                            // listed, although the grid has already been cleared.
                            m_PS.TryToGetFolderById(m_ViewFolder, out pstFolderInfo);
                            if (pstFolderInfo != null)
                            {
                                if (pstFolderInfo.ContentCount > 0)
                                {
                                    var arrTemp = pstFolderInfo.GetSubFolders();
                                    var BoundaryCount = pstFolderInfo.ContentCount - pstFolderInfo.SubFolderCount;
                                    int tempCount = pstFolderInfo.SubFolderCount + BoundaryCount, iCount = 0;
                                    // The count shown in the label comes from a direct subfolder
                                    // of the viewed folder that matches its ID or contains it. If
                                    // none matches, the label reports 0.
                                    for (int n = 0; n < arrTemp.Length; n++)
                                    {
                                        FolderInfo pstFolderInfoTemp = arrTemp[n];
                                        if (pstFolderInfoTemp != null)
                                        {
                                            if (pstFolderInfoTemp.EntityIdStr == m_ViewFolder)
                                            {
                                                iCount = pstFolderInfoTemp.ContentCount;
                                            }
                                            else if (isSubFolderAvailable_re(pstFolderInfoTemp, m_ViewFolder))
                                            {
                                                iCount = pstFolderInfoTemp.ContentCount;
                                            }
                                        }
                                    }
                                    // The paging arithmetic is the same as in the Outlook branch
                                    // above.
                                    if ((m_ViewInitial - 1000) < 1000)
                                    {
                                        buttonBack.Invoke((Action)(() => buttonBack.Enabled = false));
                                        buttonForward.Invoke((Action)(() => buttonForward.Enabled = true));
                                        m_ViewInitial = 0;
                                        m_ViewLast -= m_LastAddition;
                                        m_LastAddition = 1000;
                                        labelCountShow.Invoke((Action)(() => labelCountShow.Text = (1).ToString() + " to " + m_ViewLast.ToString() + " items of " + iCount.ToString()));
                                    }
                                    else
                                    {
                                        buttonForward.Invoke((Action)(() => buttonForward.Enabled = true));
                                        m_ViewInitial -= 1000;
                                        m_ViewLast -= m_LastAddition;
                                        m_LastAddition = 1000;
                                        labelCountShow.Invoke((Action)(() => labelCountShow.Text = (m_ViewInitial + 1).ToString() + " to " + m_ViewLast.ToString() + " items of " + iCount.ToString()));
                                    }

                                    // GetContents takes a zero-based start, so m_ViewInitial is
                                    // passed as is. For example, a start of 1000 returns items
                                    // 1001 to 2000 in the one-based numbering shown in the label.
                                    List<MessageInfo> messageInfoCollection = pstFolderInfo.GetContents(m_ViewInitial, 1000);
                                    foreach (MessageInfo messageInfo in messageInfoCollection)
                                    {
                                        toAddPSTMSG(messageInfo, funToReturnViewType(pstFolderInfo, "pst"));
                                    }
                                }

                            }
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
                            // INBOX is looked up directly by name. Every other folder is reached
                            // by walking the backslash-separated path built from m_ViewRootID and
                            // m_ViewFolder.
                            if (m_ViewFolder == "INBOX")
                            {
                                folder = m_OLM.GetFolder(m_ViewFolder, true);
                            }
                            else
                            {
                                var combined = m_ViewRootID + m_ViewFolder;
                                // The first path segment is resolved from the storage root, and
                                // each later segment as a subfolder of the previous one. If a
                                // segment is not found, the lookup ends up null, and the
                                // MessageCount call below fails into the catch.
                                string[] folders = (combined.Substring(0, combined.Length)).Split('\\');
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
                            if (folder.MessageCount > 0)
                            {
                                int iCount = folder.MessageCount;
                                // The paging arithmetic is the same as in the Outlook branch
                                // above.
                                if ((m_ViewInitial - 1000) < 1000)
                                {
                                    buttonBack.Invoke((Action)(() => buttonBack.Enabled = false));
                                    buttonForward.Invoke((Action)(() => buttonForward.Enabled = true));
                                    m_ViewInitial = 0;
                                    m_ViewLast -= m_LastAddition;
                                    m_LastAddition = 1000;
                                    labelCountShow.Invoke((Action)(() => labelCountShow.Text = (1).ToString() + " to " + m_ViewLast.ToString() + " items of " + iCount.ToString()));
                                }
                                else
                                {
                                    buttonForward.Invoke((Action)(() => buttonForward.Enabled = true));
                                    m_ViewInitial -= 1000;
                                    m_ViewLast -= m_LastAddition;
                                    m_LastAddition = 1000;
                                    labelCountShow.Invoke((Action)(() => labelCountShow.Text = (m_ViewInitial + 1).ToString() + " to " + m_ViewLast.ToString() + " items of " + iCount.ToString()));
                                }

                                // EnumerateMessages uses the same zero-based start and page size
                                // as the storage-file branch.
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
                // This outer handler only shows the message and, unlike the inner handlers, writes
                // nothing to the log.
                TopMostMessageBox.Show(es.Message, "OST to PST Pro", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
