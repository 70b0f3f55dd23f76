using System;
using TORTEZA.SysMessagingItems;

namespace SysPreviewControls.UserControls.Journal
{
    /// <summary>
    /// Shows a journal entry's subject, start, duration and categories, and its attachments; a
    /// double-clicked attachment's bytes come from EventGetSelectedAttachmentData.
    /// </summary>
    public class DetailJournalView : DetailItemView
    {
        public delegate byte[] GetAttachmentData(object p_AttachmentID);
        public event GetAttachmentData EventGetSelectedAttachmentData;

        public void AssignValues(JournalItem p_Item)
        {
            ShowValues(p_Item.Attachments, "Subject", p_Item.Subject, "Start", Convert.ToString(p_Item.Start),
                "Duration (minutes)", Convert.ToString(p_Item.Duration), "Categories", p_Item.Categories);
        }

        protected override byte[] RequestAttachmentData(object p_AttachmentID)
        {
            return EventGetSelectedAttachmentData == null ? null : EventGetSelectedAttachmentData(p_AttachmentID);
        }
    }
}
