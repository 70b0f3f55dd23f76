/*
 * Checks that MailManipulator.convertEmailItemToEml writes a Mail to an .eml file that MimeKit
 * reads back with the same sender, recipients, subject, date, bodies and attachments. Each test
 * fills a Mail and passes it through WriteAndLoad, which writes to a fresh temp file and deletes
 * it after parsing. The tests then assert on the parsed MimeMessage.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using MimeKit;
using TORTEZA.MessagingHelper;
using TORTEZA.SysMessagingItems;
using Xunit;

namespace OutlookComponent.Tests
{
    public class MailManipulatorTests
    {
        private static MimeMessage WriteAndLoad(Mail p_Mail)
        {
            // A GUID names the file so tests never share one in the common temp folder. The
            // finally below deletes it even when conversion or loading throws.
            string l_strPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".eml");
            try
            {
                new MailManipulator().convertEmailItemToEml(ref p_Mail, l_strPath, Path.GetTempPath());
                return MimeMessage.Load(l_strPath);
            }
            finally { File.Delete(l_strPath); }
        }

        [Fact]
        public void EmlHoldsTheMailsFieldsBodiesAndAttachments()
        {
            Mail l_objMail = new Mail();
            l_objMail.SenderName = "Ann Sender";
            l_objMail.SenderEmailAddress = "ann@example.com";
            l_objMail.To = "Bob <bob@example.com>; carl@example.com";
            l_objMail.CC = "dora@example.com";
            l_objMail.Subject = "Quarterly report";
            l_objMail.Body = "plain body";
            l_objMail.HTMLBody = "<p>html <img src=\"cid:pic@x\"></p>";
            l_objMail.SentOn = new DateTime(2020, 5, 6, 7, 8, 9);
            l_objMail.Attachments = new ArrayList();
            l_objMail.Attachments.Add(new Attachment { FileName = "a.bin", AsArray = new byte[] { 1, 2, 0, 255 } });
            l_objMail.Attachments.Add(new Attachment { FileName = "pic.png", AsArray = new byte[] { 9, 8 }, Hidden = true, ContentID = "pic@x" });

            MimeMessage l_objEml = WriteAndLoad(l_objMail);

            MailboxAddress l_objFrom = l_objEml.From.Mailboxes.Single();
            Assert.Equal("Ann Sender", l_objFrom.Name);
            Assert.Equal("ann@example.com", l_objFrom.Address);
            // To is a semicolon-separated list. The name must be split off the first entry, and
            // both mailboxes must come back in order.
            Assert.Equal(new[] { "bob@example.com", "carl@example.com" }, l_objEml.To.Mailboxes.Select(m => m.Address));
            Assert.Equal("dora@example.com", l_objEml.Cc.Mailboxes.Single().Address);
            Assert.Equal("Quarterly report", l_objEml.Subject);
            // SentOn has Unspecified kind, so DateTimeOffset applies the local offset. The Date
            // header must match that local time.
            Assert.Equal(new DateTimeOffset(l_objMail.SentOn), l_objEml.Date);
            // Trim allows for line breaks that the writer or the MIME encoding adds around the
            // body.
            Assert.Equal("plain body", l_objEml.TextBody.Trim());
            Assert.Equal(l_objMail.HTMLBody, l_objEml.HtmlBody.Trim());

            // Only a.bin counts as an attachment. pic.png is hidden and its ContentID pic@x is
            // referenced by cid:pic@x in the HTML, so it must be an inline body part instead.
            MimePart l_objAttachment = (MimePart)l_objEml.Attachments.Single();
            Assert.Equal("a.bin", l_objAttachment.FileName);
            MemoryStream l_objBytes = new MemoryStream();
            // DecodeTo undoes any transfer encoding, so the raw bytes, including 0 and 255, are
            // compared.
            l_objAttachment.Content.DecodeTo(l_objBytes);
            Assert.Equal(new byte[] { 1, 2, 0, 255 }, l_objBytes.ToArray());

            MimePart l_objInline = (MimePart)l_objEml.BodyParts.Single(p => p.ContentId == "pic@x");
            l_objBytes = new MemoryStream();
            l_objInline.Content.DecodeTo(l_objBytes);
            Assert.Equal(new byte[] { 9, 8 }, l_objBytes.ToArray());
        }

        [Fact]
        public void NamesWithoutAddressesAndEmptyFieldsAreWritten()
        {
            Mail l_objMail = new Mail();
            l_objMail.SenderName = "Exchange User";
            // This sender address has no @, so it can't form a mailbox, but the From header must
            // still carry the sender's name.
            l_objMail.SenderEmailAddress = "/O=ORG/OU=SITE/CN=RECIPIENTS/CN=USER";
            // The comma in "Smith, John" must not split the name, and this entry has no address.
            l_objMail.To = "Smith, John; eve@example.com";

            MimeMessage l_objEml = WriteAndLoad(l_objMail);

            Assert.Equal("Exchange User", l_objEml.From.Single().Name);
            // To is read as addresses, not mailboxes. The first is a name-only entry, so
            // To.Mailboxes holds only eve.
            Assert.Equal(new[] { "Smith, John", "" }, l_objEml.To.Select(a => a.Name));
            Assert.Equal("eve@example.com", l_objEml.To.Mailboxes.Single().Address);
            // No subject was set, and the loaded subject is expected to be an empty string.
            Assert.Equal(string.Empty, l_objEml.Subject);
        }
    }
}
