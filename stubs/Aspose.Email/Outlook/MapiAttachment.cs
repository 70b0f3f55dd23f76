// Stand-in for the Aspose.Email library's MapiAttachment, its collections and MapiPropertyTag
// (namespace Aspose.Email.Outlook): attachments of a .msg file read through NuGet MsgReader 6.1.2
// (MsgReader.Outlook.Storage.Attachment, or Storage.Message for an attached message).
using System;
using System.Collections.Generic;
using MsgReader.Outlook;

namespace Aspose.Email.Outlook
{
    /// <summary>
    /// MAPI property tags: the property id in the high word, the property type in the low word.
    /// </summary>
    public static class MapiPropertyTag
    {
        public const long PR_ATTACH_METHOD = 0x37050003;
        public const long PR_ATTACH_CONTENT_ID = 0x3712001E;
        public const long PR_ATTACH_CONTENT_ID_W = 0x3712001F;
    }

    /// <summary>
    /// The attachments of a message.
    /// </summary>
    public class MapiAttachmentCollection : List<MapiAttachment>
    {
    }

    /// <summary>
    /// The MAPI properties an attachment holds.
    /// </summary>
    public class MapiPropertyCollection
    {
        private readonly MapiAttachment m_objAttachment;

        internal MapiPropertyCollection(MapiAttachment p_objAttachment)
        {
            m_objAttachment = p_objAttachment;
        }

        /// <summary>
        /// True when the attachment holds the property. The property is found by its id; MsgReader
        /// reads a string property the same whether it was stored as 8-bit or Unicode.
        /// </summary>
        public bool Contains(long p_Tag)
        {
            return m_objAttachment.GetProperty(p_Tag) != null;
        }
    }

    /// <summary>
    /// A file attachment or an attached message.
    /// </summary>
    public class MapiAttachment
    {
        #region Properties
        private readonly Storage m_objStorage;

        /// <summary>
        /// The file name (the long name when there is one); for an attached message, a name made
        /// from its subject.
        /// </summary>
        public string FileName
        {
            get
            {
                var l_objAttachment = m_objStorage as Storage.Attachment;
                return l_objAttachment != null ? l_objAttachment.FileName : ((Storage.Message)m_objStorage).FileName;
            }
        }

        /// <summary>
        /// PR_DISPLAY_NAME, else the file name.
        /// </summary>
        public string DisplayName { get { return GetPropertyString(0x3001001F) ?? FileName; } }

        /// <summary>
        /// The attached file's bytes; null for an attached message.
        /// </summary>
        public byte[] BinaryData { get { return (m_objStorage as Storage.Attachment)?.Data; } }

        /// <summary>
        /// PR_ATTACH_LONG_FILENAME.
        /// </summary>
        public string LongFileName { get { return GetPropertyString(0x3707001F); } }

        /// <summary>
        /// PR_ATTACH_EXTENSION, e.g. ".pdf".
        /// </summary>
        public string Extension { get { return GetPropertyString(0x3703001F); } }

        public MapiPropertyCollection Properties { get; private set; }
        #endregion

        #region Constructs
        internal MapiAttachment(Storage p_objStorage)
        {
            m_objStorage = p_objStorage;
            Properties = new MapiPropertyCollection(this);
        }
        #endregion

        #region Methods
        public string GetPropertyString(long p_Tag)
        {
            return GetProperty(p_Tag) as string;
        }

        /// <summary>
        /// The integer value of the property, or null when the attachment does not hold it.
        /// </summary>
        public long? GetPropertyLong(long p_Tag)
        {
            object l_Value = GetProperty(p_Tag);
            return l_Value == null ? (long?)null : Convert.ToInt64(l_Value);
        }

        /// <summary>
        /// The raw value of the property with the tag's id (the high word), or null.
        /// </summary>
        internal object GetProperty(long p_Tag)
        {
            return m_objStorage.GetMapiProperty(((p_Tag >> 16) & 0xFFFF).ToString("X4"));
        }
        #endregion
    }
}
