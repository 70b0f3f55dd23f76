/*
 * Checks rules of listing and searching through the presenter, the readers, the page control and
 * the main view, using one MessageFolder fixture shared by every test in the class. The tests
 * cover counting and sizing .msg files in a folder scan, MSGReader's MIME-text fallback and null
 * result, literal matching of search text containing %, quotes, brackets and *, and reading .eml
 * and .emlx files with their inline images and attachments. They also check that a folder whose
 * parent isn't listed is placed under its mailbox in both tree views. The .eml and .emlx tests
 * write into their own subfolders and point the program's static attachment save path there,
 * restoring it afterwards.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using GalneVan.Widgets.SysMessagingPreviewList;
using MailExaminer.Classes;
using PrinoVex.Gadgets;
using RalneLio.Tools.OutlookComponent;
using RalneLio.Tools.OutlookComponent.Classes;
using RalneLio.Tools.OutlookComponent.View;
using TORTEZA.SysMessagingItems;
using Xunit;
using static RalneLio.Tools.OutlookComponent.Common;

namespace OutlookComponent.Tests
{
    /// <summary>
    /// The rules the listing and the search rest on, through the classes that apply them.
    /// </summary>
    public class RuleTests : IClassFixture<MessageFolder>
    {
        /// <summary>
        /// xUnit creates this fixture once for the class and disposes it after the last test, so
        /// its files are written once.
        /// </summary>
        private readonly MessageFolder m_Folder;

        public RuleTests(MessageFolder p_Folder)
        {
            m_Folder = p_Folder;
        }

        [Fact]
        public void IterateFolderCountsTheMsgFilesSkipsAndLogsAnUnreadableOneAndShowsWholeKilobytes()
        {
            // The table is built by UserInput under the list's name, so it has the Subject, From
            // and Size(KB) columns read below.
            DataTable l_Table = UserInput.GetDataTable("MailsViewUserControl");
            // This is passed by ref as null and not checked afterwards.
            PagingControl l_Paging = null;
            int l_Count = 0;
            // The log length is noted first so that only entries written during this scan are
            // searched.
            int l_LogLength = TestKit.ReadLog().Length;

            new OutlookStyleUIPresenter(null).IterateFolder(m_Folder.Path, ref l_Paging, ref l_Table, ref l_Count);

            // The count is 4 but the table holds 3 rows, because bad.msg is counted yet gets no
            // row.
            Assert.Equal(4, l_Count);
            // b.msg is 9216 bytes, mime.msg 450 and a.msg 14848; a sender without a name shows its address.
            Assert.Equal(new[] { "Lunch at 50% off|carl@example.com|9", "Plain MIME note|Mime Person|1", "Quarterly report|Ann Sender|14" },
                l_Table.Rows.Cast<DataRow>().Select(p_Row => p_Row["Subject"] + "|" + p_Row["From"] + "|" + p_Row["Size(KB)"]).OrderBy(p_Row => p_Row));
            // A tab-separated entry naming the class and method is expected in the new part of the
            // log.
            Assert.Contains("\tOutlookStyleUIPresenter\tIterateFolder\t", TestKit.ReadLog().Substring(l_LogLength));
        }

        [Fact]
        public void MsgReaderReadsMimeTextByItsFallbackAndNothingFromAnUnreadableFile()
        {
            // mime.msg holds MIME text rather than a compound file, so the reader must fall back
            // to parsing it as MIME.
            Mail l_Mail = new MSGReader().getSysMailObj(m_Folder.File("mime.msg"));

            // To keeps the display name quoted and joins recipients with "; ", even though the
            // file separates them with a comma.
            Assert.Equal(new[] { "Mime Person", "Plain MIME note", "\"Bob Builder\" <bob@example.com>; eve@example.com", "cy@example.com", "Mime body." },
                new[] { l_Mail.SenderName, l_Mail.Subject, l_Mail.To, l_Mail.CC, l_Mail.Body.Trim() });
            // The header time, given as +0000, is expected converted to local time.
            Assert.Equal(MessageFolder.Sent.ToLocalTime(), l_Mail.SentOn);
            Attachment l_Attachment = l_Mail.Attachments.Cast<Attachment>().Single();
            Assert.Equal("data.bin", l_Attachment.FileName);
            // The attachment is compared as decoded bytes, not as its base64 text.
            Assert.Equal(new byte[] { 1, 2, 3 }, l_Attachment.AsArray);
            // Size must equal the file's byte count, the 450 noted above.
            Assert.Equal(450, l_Mail.Size);
            // Reading must leave an EML file on disk at the path stored on the Mail.
            Assert.True(File.Exists(l_Mail.m_strEMLFilePath));

            // An unreadable file yields null rather than an exception.
            Assert.Null(new MSGReader().getSysMailObj(m_Folder.File("bad.msg")));
        }

        [Fact]
        public void SearchMatchesQuotesBracketsAndWildcardsLiterally()
        {
            DataTable l_Table = UserInput.GetDataTable("MailsViewUserControl");
            // Each special subject comes with a near miss that a wildcard reading of the search
            // text would also match. For example, 5000 off would match 50% and axb would match
            // a*b.
            foreach (string l_Subject in new[] { "50% off", "5000 off", "O'Brien [draft]", "OBrien d", "a*b", "axb" })
            {
                DataRow l_Row = l_Table.NewRow();
                l_Row["Subject"] = l_Subject;
                l_Table.Rows.Add(l_Row);
            }
            using (Form l_Form = new Form())
            {
                PageControl l_Page = new PageControl(l_Table);
                // The event gets an empty handler because this test needs nothing from it.
                l_Page.showFirstRowData += () => { };
                l_Form.Controls.Add(l_Page);
                l_Form.Show();
                l_Page.AssignDataTable(l_Table);
                foreach (string l_Text in new[] { "50%", "O'Brien [draft]", "a*b" })
                {
                    TestKit.Find<TextBox>(l_Page, "txtSearch").Text = l_Text;
                    TestKit.Find<Button>(l_Page, "btnGo").PerformClick();
                    // Exactly one row must remain. For 50% that row is "50% off", since the search
                    // matches within the text.
                    Assert.Equal(new[] { l_Text == "50%" ? "50% off" : l_Text },
                        l_Page.sysDataGridViewMails.Rows.Cast<DataGridViewRow>().Select(p_Row => (string)p_Row.Cells["Subject"].Value));
                    // The row-count label must agree with the single remaining row.
                    Assert.Equal("TOTAL COUNT(1)", TestKit.Find<Control>(l_Page, "sysLabelRowCount").Text);
                }
            }
        }
    

        /// <summary>
        /// Writes MIME lines as p_Name in a new folder and returns its path.
        /// </summary>
        private static string MimeFile(string p_Dir, string p_Name, params string[] p_Lines)
        {
            // CreateDirectory does nothing if the folder exists, so several files can be written
            // into one folder.
            Directory.CreateDirectory(p_Dir);
            // Lines are joined with CRLF, the line ending MIME uses. Callers pass "" entries for
            // blank separator lines and a trailing "" to end the last line.
            File.WriteAllText(Path.Combine(p_Dir, p_Name), string.Join("\r\n", p_Lines));
            return Path.Combine(p_Dir, p_Name);
        }

        /// <summary>
        /// Runs p_Read with attachments saved in p_Dir\saved, then gives the program its save
        /// folder back.
        /// </summary>
        private static void SavingAttachmentsIn(string p_Dir, Action p_Read)
        {
            // The save path is static program state, so it is restored in finally. That keeps
            // later tests from saving into this test's folder even when p_Read throws.
            string l_OldSavePath = MessageClassLic.str_AttachmentSavePath;
            MessageClassLic.str_AttachmentSavePath = Path.Combine(p_Dir, "saved");
            try
            {
                p_Read();
            }
            finally
            {
                MessageClassLic.str_AttachmentSavePath = l_OldSavePath;
            }
        }

        [Fact]
        public void AFolderOfEmlFilesIsListedAndEachIsReadWithItsInlineImageNamedAttachmentsAndAttachedMessage()
        {
            // This is a subfolder of the fixture folder, which the fixture's recursive
            // Directory.Delete removes with the rest.
            string l_Dir = m_Folder.File("eml");
            SavingAttachmentsIn(l_Dir, () =>
            {
                // news.eml nests a related part, holding HTML plus a PNG referenced by Content-ID,
                // inside a mixed part. The mixed part also carries three attachments (one unnamed)
                // and an attached message.
                string l_File = MimeFile(l_Dir, "news.eml", "From: News Desk <news@example.com>", "To: ann@example.com", "Subject: Weekly news",
                    "Date: Thu, 04 Mar 2021 05:06:07 +0000", "MIME-Version: 1.0", "Content-Type: multipart/mixed; boundary=m", "",
                    "--m", "Content-Type: multipart/related; boundary=r", "",
                    "--r", "Content-Type: text/html", "", "<p>See <img src=\"cid:pic1@example.com\"></p>",
                    "--r", "Content-Type: image/png", "Content-ID: <pic1@example.com>", "Content-Disposition: inline; filename=pic.png", "", "png", "--r--",
                    "--m", "Content-Type: text/plain", "Content-Disposition: attachment; filename=a.txt", "", "first",
                    "--m", "Content-Type: application/octet-stream", "Content-Disposition: attachment", "", "unnamed",
                    "--m", "Content-Type: text/plain", "Content-Disposition: attachment; filename=b.txt", "", "second",
                    "--m", "Content-Type: message/rfc822", "Content-Disposition: attachment; filename=fwd.eml", "",
                    "From: x@example.com", "Subject: Forwarded note", "", "Inner body.", "--m--", "");

                // A folder with .eml files only.
                DataTable l_Table = new DataTable();
                // The table gets these nine columns, all typed object, for IterateFiles to fill.
                foreach (string l_Column in new[] { "Select All", "Image", "From", "Subject", "To", "Sent", "Received", "Size(Bytes)", "Tag" })
                    l_Table.Columns.Add(l_Column, typeof(object));
                MailsViewUserControl l_List = new MailsViewUserControl(l_Table);
                // The folder holds only news.eml, so exactly one row is expected.
                new OutlookStyleUIPresenter(null).IterateFiles(l_Table, l_Dir, ref l_List);
                Assert.Equal(new object[] { "Weekly news" }, l_Table.Rows.Cast<DataRow>().Select(p_Row => p_Row["Subject"]));

                Mail l_Mail = new EmailProAccess().getMailProperties(l_File);
                // The cid: reference must be rewritten to pic.png under InTemp on the drive of the
                // application's start folder.
                Assert.Contains("<img src=\"" + Path.GetPathRoot(Application.StartupPath) + "InTemp\\pic.png\">", l_Mail.Body);
                Attachment[] l_Attachments = l_Mail.Attachments.Cast<Attachment>().ToArray();
                // The unnamed part and the inline image are expected to be left out, leaving three
                // attachments in order.
                Assert.Equal(new[] { "a.txt", "b.txt", "fwd.eml" }, l_Attachments.Select(p_Attachment => p_Attachment.FileName));
                // The file behind the second attachment's Attachment_Path must hold b.txt's text.
                Assert.Equal("second", File.ReadAllText(l_Attachments[1].Attachment_Path).Trim());
                // The attached message is kept as bytes that include its own headers.
                Assert.Contains("Subject: Forwarded note", Encoding.UTF8.GetString(l_Attachments[2].AsArray));
            });
        }

        [Fact]
        public void AnEmlxInlineImageIsShownFromItsSavedFileAndNotCarriedIntoTheNextMail()
        {
            string l_Dir = m_Folder.File("emlx");
            SavingAttachmentsIn(l_Dir, () =>
            {
                // The PNG has no Content-ID and the text part has no img reference, yet an img tag
                // for the image is still expected in the body.
                string l_Inline = MimeFile(l_Dir, "inline.emlx", "From: ann@example.com", "Subject: Photo", "MIME-Version: 1.0",
                    "Content-Type: multipart/mixed; boundary=m", "", "--m", "Content-Type: text/plain", "", "Hi there",
                    "--m", "Content-Type: image/png", "Content-Disposition: inline; filename=pic.png", "", "png", "--m--", "");
                string l_Plain = MimeFile(l_Dir, "plain.emlx", "From: ann@example.com", "Subject: Note", "Content-Type: text/plain", "", "Bye", "");
                // One reader reads both files, so anything it kept from the first mail would show
                // up in the second.
                EmailProAccess l_Reader = new EmailProAccess();

                Mail l_Mail = l_Reader.getMailProperties(l_Inline);
                Assert.Contains("Hi there", l_Mail.Body);
                // Unlike the .eml case, this image is expected under Attachment on the start
                // folder's drive.
                Assert.Contains("<img src=\"" + Path.GetPathRoot(Application.StartupPath) + "Attachment\\pic.png\">", l_Mail.Body);
                // The second body must be just "Bye", with no img tag carried over from the first
                // mail.
                Assert.Equal("Bye", l_Reader.getMailProperties(l_Plain).Body.Trim());
            });
        }

        [Fact]
        public void AMailFolderWithoutAListedParentGoesUnderItsMailboxAndAnOfflineStoreFolderIsFound()
        {
            // MainWindow shows the real view on a Windows Forms synchronization context and closes
            // it without the exit question when disposed.
            using (MainWindow l_Main = new MainWindow())
            {
                MailboxID l_Box = new MailboxID("R", "M");
                // Its parent id P matches no added node, so the folder has to be placed under its
                // mailbox.
                Folder l_Inbox = new Folder
                {
                    m_objFolderID = new FolderID { m_objMailboxId = l_Box, m_strFolderID = "F", m_FolderType = (int)FolderType.OSTMAIL },
                    m_FolderType = FolderType.OSTMAIL, m_strFolderName = "Inbox", m_parentFolderID = "P"
                };
                // Nodes are added file first, then mailbox, then folder, all with the same file
                // path.
                l_Main.View.AddFolderToTreeView(new NodeInfo { Nodetype = NodeType.FileNode, FilePath = "box.ost" });
                l_Main.View.AddFolderToTreeView(new NodeInfo { Nodetype = NodeType.Mailbox, FilePath = "box.ost", Fldr = new Mailbox { m_objMailboxID = l_Box, m_strMailboxName = "Mailbox" } });
                l_Main.View.AddFolderToTreeView(new NodeInfo { Nodetype = NodeType.Folder, FilePath = "box.ost", Fldr = l_Inbox });

                // Both trees must show file, then mailbox, then Inbox as the mailbox's only child.
                foreach (string l_Tree in new[] { "sysTreeView_Mails", "sysTreeView_FolderList" })
                    Assert.Equal("Inbox", ((TreeView)TestKit.Field(l_Main.View, l_Tree)).Nodes[0].Nodes[0].Nodes.Cast<TreeNode>().Single().Text);
                // The tree names a folder's node by its unique id without the type part.
                Assert.Same(l_Inbox, l_Main.View.GetFolderFromTreeView(new FolderID { m_objMailboxId = l_Box, m_strFolderID = "R_M_F", m_FolderType = (int)FolderType.OSTMAIL }, "box.ost"));
            }
        }
    }
}
