using System;
using TORTEZA.SysMessagingItems;

namespace SysPreviewControls.UserControls.Task
{
    /// <summary>
    /// Shows a task's subject, status, due date and categories, and its attachments; a
    /// double-clicked attachment's bytes come from EventGetSelectedAttachmentData.
    /// </summary>
    public class DetailTaskView : DetailItemView
    {
        public delegate byte[] GetSelectedAttachmentData(object p_AttachmentID);
        public event GetSelectedAttachmentData EventGetSelectedAttachmentData;

        public void AssignValues(TaskItem p_Item)
        {
            ShowValues(p_Item.Attachments, "Subject", p_Item.Subject, "Status", p_Item.Status,
                "Due Date", Convert.ToString(p_Item.DueDate), "Categories", p_Item.Categories);
        }

        protected override byte[] RequestAttachmentData(object p_AttachmentID)
        {
            return EventGetSelectedAttachmentData == null ? null : EventGetSelectedAttachmentData(p_AttachmentID);
        }
    }
}
