using System;
using TORTEZA.SysMessagingItems;

namespace SysPreviewControls.UserControls.Task
{
    /// <summary>
    /// Shows a calendar entry's subject, location, start, end and categories, and its attachments;
    /// a double-clicked attachment's bytes come from EventGetSelectedAttachmentData.
    /// </summary>
    public class DetailCalendarView : DetailItemView
    {
        public delegate byte[] GetSelectedAttachmentData(object p_AttachmentID);
        public event GetSelectedAttachmentData EventGetSelectedAttachmentData;

        public void AssignValues(AppointmentItem p_Item)
        {
            ShowValues(p_Item.Attachments, "Subject", p_Item.Subject, "Location", p_Item.Location,
                "Start", Convert.ToString(p_Item.Start), "End", Convert.ToString(p_Item.End), "Categories", p_Item.Categories);
        }

        protected override byte[] RequestAttachmentData(object p_AttachmentID)
        {
            return EventGetSelectedAttachmentData == null ? null : EventGetSelectedAttachmentData(p_AttachmentID);
        }
    }
}
