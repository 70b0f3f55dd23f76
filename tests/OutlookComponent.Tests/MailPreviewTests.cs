/*
 * Drives SysMailPreviewTabControl with Mail objects and reads its child controls, found by
 * designer name, to check what the preview shows. The first test covers the header fields, the BCC
 * visibility switch, plain and HTML-only bodies, and clearing with null. The second checks that
 * selecting a listed attachment raises OnRequestItem with that attachment's ID and shows the
 * content the handler returns.
 */
using System;
using System.Collections;
using System.Text;
using System.Windows.Forms;
using GalneVan.Widgets.SysMessagingPreviewList.TabControls;
using TORTEZA.SysMessagingItems;
using Xunit;

namespace OutlookComponent.Tests
{
    public class MailPreviewTests
    {
        private static Control Find(Control p_Parent, string p_Name)
        {
            // The true argument makes Find search all descendants. Indexing [0] throws when the
            // name is absent, which fails the test.
            return p_Parent.Controls.Find(p_Name, true)[0];
        }

        [Fact]
        public void ShowsTheHeaderAndBodyHidesBccAndClears()
        {
            // The control sits on a shown form because Visible reports false for any control whose
            // parent isn't shown. Without the form, the BCC and To visibility checks would mean
            // nothing.
            using (Form l_Form = new Form())
            {
                SysMailPreviewTabControl l_Preview = new SysMailPreviewTabControl();
                l_Form.Controls.Add(l_Preview);
                l_Form.Show();
                Mail l_Mail = new Mail();
                l_Mail.SenderName = "Ann";
                l_Mail.SenderEmailAddress = "ann@example.com";
                l_Mail.To = "bob@example.com";
                l_Mail.CC = "cy@example.com";
                l_Mail.BCC = "dee@example.com";
                l_Mail.Subject = "Hello";
                l_Mail.SentOn = new DateTime(2020, 1, 2, 3, 4, 5);
                l_Mail.Body = "line one\nline two";
                // This is set before SetObjectToView. BCC is expected hidden while To stays
                // visible.
                l_Preview.Visiblity_MailHeaderBCC = false;
                l_Preview.SetObjectToView(l_Mail);

                // From is expected as "Name <address>".
                Assert.Equal("Ann <ann@example.com>", Find(l_Preview, "m_txtFrom").Text);
                Assert.Equal("bob@example.com", Find(l_Preview, "m_txtTo").Text);
                Assert.Equal("cy@example.com", Find(l_Preview, "m_txtCC").Text);
                Assert.Equal("Hello", Find(l_Preview, "m_txtSubject").Text);
                // Sent is expected in the current culture's default DateTime format.
                Assert.Equal(l_Mail.SentOn.ToString(), Find(l_Preview, "m_txtSent").Text);
                // The body's \n is expected as \r\n, the line break a Windows text box shows.
                Assert.Equal("line one\r\nline two", Find(l_Preview, "m_txtBody").Text);
                Assert.True(Find(l_Preview, "m_txtTo").Visible);
                Assert.False(Find(l_Preview, "m_txtBCC").Visible);

                // Only an HTML body: its text is shown.
                l_Mail.Body = null;
                // Style content is expected to be dropped, the &amp; entity decoded and each
                // paragraph put on its own line, giving "Hi & bye\r\nTwo".
                l_Mail.HTMLBody = "<html><head><style>p{}</style></head><body><p>Hi &amp; bye</p>\n<p>Two</p></body></html>";
                l_Preview.SetObjectToView(l_Mail);
                Assert.Equal("Hi & bye\r\nTwo", Find(l_Preview, "m_txtBody").Text);

                // Null clears the view, so subject and body are both expected empty.
                l_Preview.SetObjectToView(null);
                Assert.Equal("", Find(l_Preview, "m_txtSubject").Text + Find(l_Preview, "m_txtBody").Text);
            }
        }

        [Fact]
        public void ChoosingAnAttachmentAsksOnRequestItemAndShowsItsText()
        {
            // No form hosts this control, since these checks read Items, Text and Enabled, not
            // Visible.
            SysMailPreviewTabControl l_Preview = new SysMailPreviewTabControl();
            Attachment l_Listed = new Attachment();
            l_Listed.FileName = "notes.txt";
            l_Listed.Extension = ".txt";
            // The ID object is compared by reference below, so its field values don't matter.
            l_Listed.Attachment_ID = new AttachmentID("", "", "", "m1", "a1");
            Mail l_Mail = new Mail();
            l_Mail.Attachments = new ArrayList { l_Listed };
            object l_AskedFor = null;
            // The handler records the ID it is given and answers with a new Attachment whose bytes
            // are UTF-8 text. The listed attachment itself carries no content.
            l_Preview.OnRequestItem += delegate (object p_itemID)
            {
                l_AskedFor = p_itemID;
                Attachment l_Answer = new Attachment();
                l_Answer.Extension = ".txt";
                l_Answer.AsArray = Encoding.UTF8.GetBytes("attached text");
                return l_Answer;
            };
            l_Preview.SetObjectToView(l_Mail);

            ListBox l_List = (ListBox)Find(l_Preview, "m_lstAttachments");
            Assert.Equal("notes.txt", l_List.Items[0]);
            // The asserts follow with no message pumping, so selecting the row must raise the
            // request and show the text at once.
            l_List.SelectedIndex = 0;
            // Assert.Same requires the handler to receive the listed attachment's own AttachmentID
            // object.
            Assert.Same(l_Listed.Attachment_ID, l_AskedFor);
            Assert.Equal("attached text", Find(l_Preview, "m_txtAttachment").Text);
            // Once content is shown, saving is expected to be enabled.
            Assert.True(Find(l_Preview, "m_btnSaveAttachment").Enabled);
        }
    }
}
