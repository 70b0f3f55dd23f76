using System;
using TORTEZA.SysMessagingItems;

namespace SysPreviewControls.UserControls
{
    /// <summary>
    /// Shows a note's subject, creation time and categories.
    /// </summary>
    public class DetailNoteView : DetailItemView
    {
        public void AssignValues(NoteItem p_Note)
        {
            ShowValues(null, "Subject", p_Note.Subject, "Created", Convert.ToString(p_Note.CreationTime), "Categories", p_Note.Categories);
        }
    }
}
