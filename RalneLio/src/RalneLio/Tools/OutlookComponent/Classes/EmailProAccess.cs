/*
 * Reads a saved mail file (.emlx or .eml) with a Chilkat email object and copies its headers, body
 * and attachments into a new Mail object, which getMailProperties returns. getMailProperties
 * drives everything: it loads the file, fills recipients, sender, subject, dates and size, and
 * then branches on the file extension. The emlx branch rebuilds an HTML body when inline parts are
 * found, using CreateHtmlBody and the list overload of ShowInlineImages. The eml branch rewrites
 * cid references for each related item through ProcessHTMLforInlineImage. Both branches save
 * attachments to a shared save folder and record them through addAttachment. The Chilkat object,
 * the Mail object and the content ID list live in fields, so one instance works on one file at a
 * time.
 */
using System;
using System.Collections;
using System.Text;
using Logger;


using System.IO;
using MailExaminer.Classes;
using System.Windows.Forms;



namespace RalneLio.Tools.OutlookComponent.Classes
{
    /// <summary>
    /// Every field except the logger is overwritten by each getMailProperties call, so field values
    /// describe only the most recent file.
    /// </summary>
    class EmailProAccess
    {
        #region Variable declaration

        private const string CLASS_NAME = "EmailProAccess";
        /// <summary>
        /// The Mail object being built by the current getMailProperties call. The helper methods
        /// write into it directly, so their results land in whatever Mail object the last call
        /// created.
        /// </summary>
        TORTEZA.SysMessagingItems.Mail SysMessMailObj;
        /// <summary>
        /// Shared Chilkat message used by getMailProperties and its helpers. getMailBody and
        /// getEmlFileBody reload the file into this same object, and the emlx branch adds related
        /// data and data attachments to it.
        /// </summary>
        Chilkat.Email f_objChilkatMail;
        ArrayList ArrListContaintID;
        private int numAttachments;
        private int numEmbededAttachments;
        /// <summary>
        /// Holds the size in whole kilobytes by integer division. For example, 5000 bytes gives 4.
        /// </summary>
        private int m_FileSize;
        private int m_intMailCount;
        private string f_strImagePath;
        private string EmlFileName;
        /// <summary>
        /// Set by ProcessHTMLforInlineImage to the InTemp folder at the root of the application's
        /// drive, and read by the string overload of ShowInlineImages.
        /// </summary>
        private string f_strPathToSave;
        private string strFolderPath;
        private string strTo;
        private string strCc;
        private string strFrom;
        private string strBcc;
        private string strDate;
        private string strSubject;
        private string m_strFilePath;
        /// <summary>
        /// Names of the emlx attachments, joined during the loop and trimmed afterwards. The
        /// trailing ", " added during the loop keeps split positions equal to attachment indexes.
        /// </summary>
        private string AttachmentNames;
        private string EmbededAttachmentNames;
        private string m_strCurrentFolderName;
        /// <summary>
        /// Holds the last split of AttachmentNames from the emlx loop, with one entry per processed
        /// index plus a trailing empty entry. ShowInlineImages pairs it by position with the
        /// content IDs.
        /// </summary>
        string[] attachmentNameList;


        /// <summary>
        /// One logger shared by all instances, created once by the static constructor under the
        /// class name.
        /// </summary>
        private static Logger.ExceptionLogger LogObj;
        /// <summary>
        /// Full path in the attachment save folder for the current attachment. In the emlx branch
        /// it is the name passed to AddRelatedData.
        /// </summary>
        private string InlinePath;
        #endregion

        public EmailProAccess()
        {
            // Cleared at the start of each getMailProperties call, so it holds the content IDs of
            // the current file only.
            ArrListContaintID = new ArrayList();
            AttachmentNames = string.Empty;
            EmbededAttachmentNames = string.Empty;
            m_strCurrentFolderName = string.Empty;
        }

        static EmailProAccess()
        {
            LogObj = new Logger.ExceptionLogger(CLASS_NAME);
        }

        #region EMLX process
        /// <summary>
        /// Every exception is logged, and the caller always gets a Mail object back, possibly
        /// only partly filled; a file that cannot be loaded is logged too. The branch is chosen by
        /// the extension in any case, so ".EML" is read like ".eml".
        /// </summary>
        public TORTEZA.SysMessagingItems.Mail getMailProperties(string EmlxFileName)
        {
            bool success;
            // A new Mail object is made on every call, so a Mail returned to a caller earlier is
            // not changed by later calls.
            SysMessMailObj = new TORTEZA.SysMessagingItems.Mail();
            ArrListContaintID.Clear();

            try
            {
                f_objChilkatMail = new Chilkat.Email();
                success = f_objChilkatMail.LoadEml(EmlxFileName); // Read the eml file in Chilkat.Mail Object       
                // A failed load is only logged. The code goes on and reads whatever the unloaded
                // object reports.
                if (!success)
                {
                    LogObj.LogError(CLASS_NAME, "getMailProperties", "Cannot load " + EmlxFileName);
                }

                int size = f_objChilkatMail.Size;
                // Mail.Size keeps the raw byte count, while m_FileSize keeps kilobytes. For
                // example, 5000 bytes gives Size 5000 and m_FileSize 4.
                m_FileSize = size / 1024;
                SysMessMailObj.Size = size;
                SysMessMailObj.m_strEMLFilePath = EmlxFileName; //EMLX/eml file name     

                // The Mail gets the raw date as DeferredDeliveryTime, while the received and sent
                // times below get a value converted to local time.
                strDate = f_objChilkatMail.EmailDate.ToLocalTime().ToString();
                SysMessMailObj.DeferredDeliveryTime = f_objChilkatMail.EmailDate;

                int NumTo = f_objChilkatMail.NumTo;
                strTo = "";
                if (NumTo > 0)
                {
                    // Each address is appended with "; ". For example, two recipients build "a; b;
                    // ", which the trims below turn into "a; b".
                    for (int i = 0; i <= NumTo - 1; i++)
                    {
                        strTo = strTo + f_objChilkatMail.GetTo(i) + "; ";
                    }

                    if (strTo != null)
                    {
                        strTo = strTo.TrimStart(';');
                        strTo = strTo.TrimStart();
                        // Trimming whitespace first exposes the final ';' for TrimEnd(';'). In
                        // reverse order, "a; b; " would keep its trailing semicolon.
                        strTo = strTo.TrimEnd();
                        strTo = strTo.TrimEnd(';');
                    }
                }


                SysMessMailObj.To = strTo;

                // Bcc and Cc follow the same join-and-trim pattern. With no recipients, each field
                // stays an empty string rather than null.
                int NumBCC = f_objChilkatMail.NumBcc;
                strBcc = "";
                if (NumBCC > 0)
                {
                    for (int i = 0; i <= NumBCC - 1; i++)
                    {
                        strBcc = strBcc + f_objChilkatMail.GetBcc(i) + "; ";
                    }
                    if (strBcc != null)
                    {
                        strBcc = strBcc.TrimStart(';');
                        strBcc = strBcc.TrimStart();
                        strBcc = strBcc.TrimEnd();
                        strBcc = strBcc.TrimEnd(';');
                    }
                }

                SysMessMailObj.BCC = strBcc;

                int NumCC = f_objChilkatMail.NumCC;
                strCc = "";
                if (NumCC > 0)
                {
                    for (int i = 0; i <= NumCC - 1; i++)
                    {
                        strCc = strCc + f_objChilkatMail.GetCC(i) + "; ";
                    }

                    if (strCc != null)
                    {
                        strCc = strCc.TrimStart(';');
                        strCc = strCc.TrimStart();
                        strCc = strCc.TrimEnd();
                        strCc = strCc.TrimEnd(';');
                    }
                }
                SysMessMailObj.CC = strCc;
                strFrom = f_objChilkatMail.From;

                SysMessMailObj.SenderName = strFrom;

                strSubject = f_objChilkatMail.Subject;
                SysMessMailObj.Subject = strSubject;

                // Received and sent times both get this one converted date. No separate received
                // header is read.
                TimeZone zone = TimeZone.CurrentTimeZone;
                DateTime converted = zone.ToLocalTime(f_objChilkatMail.EmailDate);
                SysMessMailObj.ReceivedDateTime = converted;
                SysMessMailObj.SentOn = converted;

                // An extension other than .emlx or .eml skips both branches. The Mail then keeps
                // its headers and an empty attachment list but no body.
                string extToCheck = System.IO.Path.GetExtension(EmlxFileName).ToLowerInvariant();
                // The list is created before branching so that addAttachment and the loops below
                // can append to it.
                SysMessMailObj.Attachments = new ArrayList();

                if (extToCheck == ".emlx")
                {
                    // getMailBody reloads the file into f_objChilkatMail and returns its plain
                    // text, or null when there is none. The text is kept for CreateHtmlBody
                    // further down.
                    string strPlainBody = getMailBody(EmlxFileName); // Getting the Mail body in test format.
                    // When the mail has both kinds of body, the HTML one is taken, and only then
                    // is HTMLBody set.
                    if (f_objChilkatMail.HasHtmlBody())
                    {
                        string HTMLBody = f_objChilkatMail.GetHtmlBody();
                        SysMessMailObj.Body = HTMLBody;
                        SysMessMailObj.HTMLBody = HTMLBody;
                    }
                    else if (f_objChilkatMail.HasPlainTextBody())
                    {
                        SysMessMailObj.Body = f_objChilkatMail.Body;
                    }

                    // The count is read once before the loop. Data attachments added to the same
                    // Chilkat object inside the loop therefore fall outside the loop bound and are
                    // not visited.
                    numAttachments = f_objChilkatMail.NumAttachments; // Getting number of attachments in Mail.


                    AttachmentNames = string.Empty;
                    if (numAttachments > 0)
                    {
                        for (int i = 0; i <= numAttachments - 1; i++)
                        {
                            try
                            {
                                // Names are joined with ", ". For example, "a.png, b.txt, " splits
                                // on ", " into ["a.png", "b.txt", ""]. attachmentNameList[i] is
                                // therefore the name just appended.
                                AttachmentNames = AttachmentNames + f_objChilkatMail.GetAttachmentFilename(i) + ", ";


                                byte[] AttachmentData = f_objChilkatMail.GetAttachmentData(i);


                                // Only the first ';'-separated piece of the header is compared,
                                // and the comparison is exact. For example, "inline;
                                // filename=a.png" gives "inline", and that part is handled as
                                // inline.
                                string contentDisposition = f_objChilkatMail.GetAttachmentHeader(i, "Content-Disposition");

                                string[] dispositionParts = contentDisposition.Split(new char[] { ';' });

                                attachmentNameList = AttachmentNames.Split(new string[] { ", " }, StringSplitOptions.None);



                                f_strImagePath = System.IO.Path.GetPathRoot(Application.StartupPath);
                                f_strImagePath = f_strImagePath + "InTemp\\";
                                
                                // The entry is empty only when the name just appended was empty.
                                // That attachment is skipped; later ones are still saved and
                                // listed.
                                if ((attachmentNameList[i].Equals("")))
                                {
                                    continue;
                                }
                                // Folder parts are stripped from the Chilkat attachment name
                                // before saving, so the file lands directly in the save folder.
                                // attachmentNameList still holds the unstripped name.
                                UseBaseAttachmentFilename(i);
                                f_objChilkatMail.SaveAttachedFile(i, MessageClassLic.str_AttachmentSavePath);

                                InlinePath = System.IO.Path.Combine(MessageClassLic.str_AttachmentSavePath, System.IO.Path.GetFileName(attachmentNameList[i]));
                                // addAttachment keeps the given name as FileName but builds its
                                // paths from the base name, which matches the file just saved.
                                addAttachment(attachmentNameList[i], AttachmentData);


                                if (dispositionParts[0] == "inline")
                                {
                                    f_objChilkatMail.SetMbHtmlBody(f_objChilkatMail.Charset, AttachmentData);
                                    string strContentID = f_objChilkatMail.AddRelatedData(InlinePath, AttachmentData);
                                    // Each content ID returned here later gets an <img> tag in
                                    // CreateHtmlBody and is paired by position with attachmentNameList in
                                    // ShowInlineImages.
                                    ArrListContaintID.Add(strContentID);
                                }
                                else
                                {
                                    f_objChilkatMail.AddDataAttachment(attachmentNameList[i], AttachmentData);
                                }
                            }
                            catch (Exception ex)
                            {
                                // A failure on one attachment is logged and the loop moves on.
                                // Because the name was appended before the failing step, later
                                // positions stay aligned.
                                LogObj.LogError(CLASS_NAME, "getMailProperties", ex);
                            }
                        }

                        //removing the extra comma ","
                        if (AttachmentNames != null)
                        {
                            // This is the same trimming as for recipients. For example, "a.png,
                            // b.txt, " becomes "a.png, b.txt". attachmentNameList was split before
                            // this, so it keeps its empty last entry.
                            AttachmentNames = AttachmentNames.TrimStart(',');
                            AttachmentNames = AttachmentNames.TrimStart();
                            AttachmentNames = AttachmentNames.TrimEnd();
                            AttachmentNames = AttachmentNames.TrimEnd(',');
                        }
                    }

                    string embededAttachments = getEmbeddedAttach(EmlxFileName);
                    // Splitting on ',' alone keeps the space after each comma. For example,
                    // "m1.eml, m2.eml" gives ["m1.eml", " m2.eml"].
                    string[] embAttachNames = embededAttachments.Split(new char[] { ',' });

                    // An empty string means the file has no attached messages. Without this check,
                    // Split would return one empty name and the loop would try to read attached
                    // message 0.
                    if (!(embededAttachments == ""))
                    {
                        for (int i = 0; i < embAttachNames.Length; i++)
                        {
                            // The split index doubles as the attached-message index, so names and
                            // messages are paired by position.
                            string embAttachName = embAttachNames[i];
                            // The data is the whole attached message i, as MIME bytes.
                            byte[] AttachmentData = f_objChilkatMail.GetAttachedMessage(i).GetMimeBinary();
                            addAttachment(embAttachName, AttachmentData);

                        }
                    }

                    // The HTML body is rebuilt only when at least one inline part was found.
                    // Otherwise the body chosen above stays.
                    if (ArrListContaintID.Count > 0)
                    {
                        string CreateBodyStr = CreateHtmlBody(strPlainBody, ArrListContaintID);

                        f_objChilkatMail.SetHtmlBody(CreateBodyStr);
                        // Body takes what Chilkat reports after SetHtmlBody, while HTMLBody keeps
                        // the built string with its cid references. Only Body is rewritten next.
                        SysMessMailObj.Body = f_objChilkatMail.Body;
                        SysMessMailObj.HTMLBody = CreateBodyStr;
                        // The list overload replaces cid references with paths in an Attachment
                        // folder at the drive root, taking content IDs and names in the same
                        // order.
                        ShowInlineImages(ArrListContaintID, attachmentNameList);

                    }

                }
                else if (extToCheck == ".eml")
                {
                    // This reloads the file into f_objChilkatMail before the body checks.
                    getEmlFileBody(EmlxFileName);
                    // getEmlFileBody reloaded the file, so these checks see the parts read from
                    // the file.
                    if (f_objChilkatMail.HasHtmlBody())
                    {
                        string HTMLBody = f_objChilkatMail.GetHtmlBody();
                        SysMessMailObj.Body = HTMLBody;
                        SysMessMailObj.HTMLBody = HTMLBody;
                    }
                    else if (f_objChilkatMail.HasPlainTextBody())
                    {
                        SysMessMailObj.Body = f_objChilkatMail.Body;
                    }
                    // This rewrites "cid:" references in SysMessMailObj.Body. When the mail has no
                    // body, the Replace throws, and the error is logged once per related item.
                    ProcessHTMLforInlineImage();
                    // The bound is fixed here. Each AddDataAttachment inside the loop adds to the
                    // Chilkat object's attachments, but those additions lie past the bound and are
                    // not visited.
                    int NumAttachment = f_objChilkatMail.NumAttachments;
                    string FileNames = "";
                    if (NumAttachment > 0)
                    {
                        for (int i = 0; i < NumAttachment; i++)
                        {
                            try
                            {
                                FileNames = FileNames + f_objChilkatMail.GetAttachmentFilename(i) + ", ";


                                byte[] AttachmentData = f_objChilkatMail.GetAttachmentData(i);


                                // The list is rebuilt from the growing string on each pass, so
                                // entry i is the name just appended. For example, on the second
                                // pass "a.pdf, b.doc, " gives entry 1 "b.doc".
                                string[] fileNameList = FileNames.Split(new string[] { ", " }, StringSplitOptions.None);
                                if (fileNameList[i].Equals(""))
                                {
                                    continue;
                                }
                                f_objChilkatMail.AddDataAttachment(fileNameList[i], AttachmentData);


                                UseBaseAttachmentFilename(i);
                                f_objChilkatMail.SaveAttachedFile(i, MessageClassLic.str_AttachmentSavePath);

                                InlinePath = System.IO.Path.Combine(MessageClassLic.str_AttachmentSavePath, System.IO.Path.GetFileName(fileNameList[i]));
                                addAttachment(fileNameList[i], AttachmentData);

                            }
                            catch (Exception ex)
                            {
                                LogObj.LogError(CLASS_NAME, "getMailProperties", ex);
                            }
                        }

                        //removing the extra comma ","
                        if (FileNames != null)
                        {
                            FileNames = FileNames.TrimStart(',');
                            AttachmentNames = FileNames.TrimStart();
                            FileNames = FileNames.TrimEnd();
                            FileNames = FileNames.TrimEnd(',');
                        }
                    }

                    // Attached messages are listed and added the same way as in the emlx branch,
                    // including the leading space on later names.
                    string embededAttachments = getEmbeddedAttach(EmlxFileName);
                    string[] embAttachNames = embededAttachments.Split(new char[] { ',' });

                    if (!(embededAttachments == ""))
                    {
                        for (int i = 0; i < embAttachNames.Length; i++)
                        {
                            string embAttachName = embAttachNames[i];
                            byte[] AttachmentData = f_objChilkatMail.GetAttachedMessage(i).GetMimeBinary();
                            addAttachment(embAttachName, AttachmentData);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Anything that escapes the inner handlers is logged here, and the partly filled
                // Mail is still returned.
                LogObj.LogError(CLASS_NAME, "getMailProperties", ex);
            }
            return SysMessMailObj;
        }

        /// <summary>
        /// Saves each related part of the loaded message to the InTemp folder under its base name,
        /// and rewrites matching cid references in the Mail body to the saved path.
        /// </summary>
        internal void ProcessHTMLforInlineImage()
        {
            try
            {
                int relatedItemCount = f_objChilkatMail.NumRelatedItems;
                string strContentID = string.Empty;
                string imgName = string.Empty;
                // The folder is InTemp at the root of the application's drive. For example, a
                // startup path of C:\App\bin gives "C:\InTemp\".
                f_strPathToSave = System.IO.Path.GetPathRoot(Application.StartupPath);
                f_strPathToSave = f_strPathToSave + "InTemp\\";
                if (relatedItemCount > 0)
                {
                    for (int i = 0; i <= relatedItemCount - 1; i++)
                    {
                        try
                        {
                            string relatedName = f_objChilkatMail.GetRelatedFilename(i);
                            string relatedBaseName = Path.GetFileName(relatedName);
                            // Folder parts are stripped so the saved file sits directly in InTemp
                            // and the rewritten body path points at it.
                            if (relatedBaseName != relatedName)
                            {
                                f_objChilkatMail.SetRelatedFilename(i, relatedBaseName);
                            }
                            f_objChilkatMail.SaveRelatedItem(i, f_strPathToSave);
                            // The name is read back after the rename so that it matches the file
                            // actually saved.
                            imgName = f_objChilkatMail.GetRelatedFilename(i);

                            strContentID = f_objChilkatMail.GetRelatedContentID(i);

                            // Parts without a content ID are still saved but cause no body
                            // rewrite.
                            if (strContentID != null)
                            {
                                ShowInlineImages(strContentID, imgName);
                            }

                        }
                        catch (Exception ex)
                        {
                            // A failure on one related item is logged and the loop goes on to the
                            // next one.
                            LogObj.LogError(CLASS_NAME, "ProcessHTMLforInlineImage", ex);
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "ProcessHTMLforInlineImage", ex);
            }
        }

        /// <summary>
        /// Replaces every "cid:" plus the ID in the Mail body with the InTemp path. For example, ID
        /// "img1" and name "logo.png" turn "cid:img1" into "C:\InTemp\logo.png". Neither the
        /// Chilkat body nor HTMLBody is changed.
        /// </summary>
        internal void ShowInlineImages(string p_strContentID, string p_strAttchName)
        {
            try
            {
                string strImgPath = f_strPathToSave + p_strAttchName;

                SysMessMailObj.Body = SysMessMailObj.Body.Replace("cid:" + p_strContentID, strImgPath);
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "ShowInlineImages", ex);
            }
        }

        /// <summary>
        /// Reloads the file into the shared Chilkat object. A failed load returns without logging.
        /// </summary>
        public void getEmlFileBody(string p_emlFileName)
        {
            try
            {
                bool success = f_objChilkatMail.LoadEml(p_emlFileName);
                if (!success)
                {
                    return;
                }

                // Writes the plain text back as Body and sets the HTML body again from its own
                // content, before getMailProperties reads both.
                if (f_objChilkatMail.HasPlainTextBody())
                {
                    string plainText = f_objChilkatMail.GetPlainTextBody();
                    f_objChilkatMail.Body = plainText;
                }

                if (f_objChilkatMail.HasHtmlBody())
                {
                    string html = f_objChilkatMail.GetHtmlBody();
                    f_objChilkatMail.SetHtmlBody(html);
                }
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "getEmlFileBody", ex);
            }
        }
        /// <summary>
        /// Builds one Attachment record and appends it to the current Mail. For example,
        /// "docs\a.pdf" gives FileName "docs\a.pdf", paths "&lt;save folder&gt;\a.pdf" and
        /// Extension ".pdf".
        /// </summary>
        private void addAttachment(string filename, byte[] p_attachmentData)
        {
            try
            {
                TORTEZA.SysMessagingItems.Attachment attachment = new TORTEZA.SysMessagingItems.Attachment();
                attachment.FileName = filename;
                string baseName = Path.GetFileName(filename);
                attachment.Attachment_ID = new TORTEZA.SysMessagingItems.AttachmentID(string.Empty, string.Empty, string.Empty, string.Empty, System.IO.Path.Combine(MessageClassLic.str_AttachmentSavePath, baseName));
                attachment.Attachment_Path = System.IO.Path.Combine(MessageClassLic.str_AttachmentSavePath, baseName);
                attachment.AsArray = p_attachmentData;
                // With null data, reading Length throws here, so the record is not added and the
                // error is logged.
                attachment.FileSize = p_attachmentData.Length;
                attachment.Extension = Path.GetExtension(filename);
                SysMessMailObj.Attachments.Add(attachment);
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "addAttachment", ex);
            }
        }
        /// <summary>
        /// Changes the name only when it has folder parts. For example, "sub\x.png" becomes
        /// "x.png". There is no handler here, so errors reach the caller's catch.
        /// </summary>
        private void UseBaseAttachmentFilename(int index)
        {
            string name = f_objChilkatMail.GetAttachmentFilename(index);
            string baseName = Path.GetFileName(name);
            if (baseName != name)
            {
                f_objChilkatMail.SetAttachmentFilename(index, baseName);
            }
        }
        /// <summary>
        /// The plain text is inserted HTML-encoded. Image tags follow in the list's order, each
        /// using "cid:" and the content ID as its src.
        /// </summary>
        private string CreateHtmlBody(string Plainbody, ArrayList arrListofContentIds)
        {
            StringBuilder sb = null;
            try
            {
                sb = new StringBuilder();
                sb.Append("<html>");
                sb.Append("<head></head>");
                sb.Append("<body>");
                // The text is HTML-encoded, so "a < b" becomes "a &lt; b". A null body appends
                // nothing. Line breaks are not converted, so the text renders as one flow.
                sb.Append(System.Net.WebUtility.HtmlEncode(Plainbody));
                string imageStr;
                // foreach casts each ArrayList element to string, so the list must hold only
                // strings.
                foreach (string CntntID in arrListofContentIds)
                {
                    imageStr = "<img src=\"cid:";
                    imageStr += CntntID;
                    imageStr += "\">";
                    sb.Append(imageStr);
                }

                sb.Append("</body>");
                sb.Append("</html>");
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "CreateHtmlBody", ex);
            }
            return sb.ToString();
        }
        /// <summary>
        /// Pairs the n-th content ID with the n-th name. Once the names run out, the remaining IDs
        /// are left as they are, and extra names go unused.
        /// </summary>
        public void ShowInlineImages(ArrayList p_ContentID, string[] p_AttachmentName)
        {
            try
            {
                int nameIndex = 0;
                string strIMagePath;
                foreach (string strContentID in p_ContentID)
                {
                    if (nameIndex < p_AttachmentName.Length)
                    {
                        // For example, a drive root of "C:\" and the name "b.png" give
                        // "C:\Attachment\b.png".
                        strIMagePath = System.IO.Path.GetPathRoot(Application.StartupPath) + "Attachment\\" + p_AttachmentName[nameIndex];

                        // The Chilkat body is updated and copied into the Mail after each
                        // replacement, so each pass builds on the previous one.
                        f_objChilkatMail.Body = f_objChilkatMail.Body.Replace("cid:" + strContentID, strIMagePath);
                        SysMessMailObj.Body = f_objChilkatMail.Body;
                        nameIndex++;
                    }
                }
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "ShowInlineImages", ex);
            }
        }

        /// <summary>
        /// Uses its own Chilkat object so the shared one keeps its current content. The load result
        /// is not checked, and the count then comes from whatever was loaded.
        /// </summary>
        private string getEmbeddedAttach(string p_EmlxFile)
        {
            Chilkat.Email emailObject = new Chilkat.Email();
            string strEmbAttachments = string.Empty;
            emailObject.LoadEml(p_EmlxFile);
            try
            {
                int aMsgCount = emailObject.NumAttachedMessages;
                if (aMsgCount > 0)
                {
                    Chilkat.Email attachedEmail = new Chilkat.Email();
                    for (int i = 0; i <= aMsgCount - 1; i++)
                    {
                        try
                        {
                            attachedEmail = emailObject.GetAttachedMessage(i);
                            // Each name is appended with ", ". For example, two messages give
                            // "m1.eml, m2.eml, ", which the trims below turn into "m1.eml,
                            // m2.eml".
                            strEmbAttachments = strEmbAttachments + emailObject.GetAttachedMessageFilename(i) + ", ";
                        }
                        catch (Exception ex)
                        {
                            LogObj.LogError(CLASS_NAME, "getEmbeddedAttach", ex);
                        }
                    }

                    if (strEmbAttachments != null)
                    {
                        strEmbAttachments = strEmbAttachments.TrimStart(',');
                        strEmbAttachments = strEmbAttachments.TrimStart();
                        strEmbAttachments = strEmbAttachments.TrimEnd();
                        strEmbAttachments = strEmbAttachments.TrimEnd(',');
                    }
                }
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "getEmbeddedAttach", ex);
            }

            return strEmbAttachments;

        }

        /// <summary>
        /// Reloads the file into the shared Chilkat object, and sets the HTML body again from its
        /// own content when there is one.
        /// </summary>
        public string getMailBody(string EmlxFilePth)
        {
            string plainBody = null;
            try
            {
                f_objChilkatMail.LoadEml(EmlxFilePth);
                if (f_objChilkatMail.HasPlainTextBody())
                {
                    plainBody = f_objChilkatMail.GetPlainTextBody();
                }

                if (f_objChilkatMail.HasHtmlBody())
                {
                    string html = f_objChilkatMail.GetHtmlBody();
                    f_objChilkatMail.SetHtmlBody(html);
                }
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "getMailBody", ex);
            }
            // This is null when the mail has no plain text part or the load threw.
            return plainBody;
        }
        #endregion
    }
}
