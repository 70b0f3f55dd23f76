using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PrinoVex.Gadgets;
using RalneLio.Tools.OutlookComponent;
using RalneLio.Tools.OutlookComponent.Classes;
using RalneLio.Tools.OutlookComponent.View;
using TORTEZA.SysMessagingItems;
using Xunit;

namespace OutlookComponent.Tests
{
    /// <summary>
    /// The rules the listing and the search rest on, through the classes that apply them.
    /// </summary>
    public class RuleTests : IClassFixture<MessageFolder>
    {
        private readonly MessageFolder m_Folder;

        public RuleTests(MessageFolder p_Folder)
        {
            m_Folder = p_Folder;
        }

        [Fact]
        public void IterateFolderCountsTheMsgFilesSkipsAndLogsAnUnreadableOneAndShowsWholeKilobytes()
        {
            DataTable l_Table = UserInput.GetDataTable("MailsViewUserControl");
            PagingControl l_Paging = null;
            int l_Count = 0;
            int l_LogLength = TestKit.ReadLog().Length;

            new OutlookStyleUIPresenter(null).IterateFolder(m_Folder.Path, ref l_Paging, ref l_Table, ref l_Count);

            Assert.Equal(4, l_Count);
            // b.msg is 9216 bytes, mime.msg 450 and a.msg 14848; a sender without a name shows its address.
            Assert.Equal(new[] { "Lunch at 50% off|carl@example.com|9", "Plain MIME note|Mime Person|1", "Quarterly report|Ann Sender|14" },
                l_Table.Rows.Cast<DataRow>().Select(p_Row => p_Row["Subject"] + "|" + p_Row["From"] + "|" + p_Row["Size(KB)"]).OrderBy(p_Row => p_Row));
            Assert.Contains("\tOutlookStyleUIPresenter\tIterateFolder\t", TestKit.ReadLog().Substring(l_LogLength));
        }

        [Fact]
        public void MsgReaderReadsMimeTextByItsFallbackAndNothingFromAnUnreadableFile()
        {
            Mail l_Mail = new MSGReader().getSysMailObj(m_Folder.File("mime.msg"));

            Assert.Equal(new[] { "Mime Person", "Plain MIME note", "\"Bob Builder\" <bob@example.com>; eve@example.com", "cy@example.com", "Mime body." },
                new[] { l_Mail.SenderName, l_Mail.Subject, l_Mail.To, l_Mail.CC, l_Mail.Body.Trim() });
            Assert.Equal(MessageFolder.Sent.ToLocalTime(), l_Mail.SentOn);
            Attachment l_Attachment = l_Mail.Attachments.Cast<Attachment>().Single();
            Assert.Equal("data.bin", l_Attachment.FileName);
            Assert.Equal(new byte[] { 1, 2, 3 }, l_Attachment.AsArray);
            Assert.Equal(450, l_Mail.Size);
            Assert.True(File.Exists(l_Mail.m_strEMLFilePath));

            Assert.Null(new MSGReader().getSysMailObj(m_Folder.File("bad.msg")));
        }

        [Fact]
        public void SearchMatchesQuotesBracketsAndWildcardsLiterally()
        {
            DataTable l_Table = UserInput.GetDataTable("MailsViewUserControl");
            foreach (string l_Subject in new[] { "50% off", "5000 off", "O'Brien [draft]", "OBrien d", "a*b", "axb" })
            {
                DataRow l_Row = l_Table.NewRow();
                l_Row["Subject"] = l_Subject;
                l_Table.Rows.Add(l_Row);
            }
            using (Form l_Form = new Form())
            {
                PageControl l_Page = new PageControl(l_Table);
                l_Page.showFirstRowData += () => { };
                l_Form.Controls.Add(l_Page);
                l_Form.Show();
                l_Page.AssignDataTable(l_Table);
                foreach (string l_Text in new[] { "50%", "O'Brien [draft]", "a*b" })
                {
                    TestKit.Find<TextBox>(l_Page, "txtSearch").Text = l_Text;
                    TestKit.Find<Button>(l_Page, "btnGo").PerformClick();
                    Assert.Equal(new[] { l_Text == "50%" ? "50% off" : l_Text },
                        l_Page.sysDataGridViewMails.Rows.Cast<DataGridViewRow>().Select(p_Row => (string)p_Row.Cells["Subject"].Value));
                    Assert.Equal("TOTAL COUNT(1)", TestKit.Find<Control>(l_Page, "sysLabelRowCount").Text);
                }
            }
        }
    }
}
