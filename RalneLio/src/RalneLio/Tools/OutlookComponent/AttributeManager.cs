/*
 * Keeps a fixed table from view names to the layout attributes used to place each view, and
 * answers lookups against it. The constructor fills the table once through init, and
 * GetViewAttributes then reads it. A lookup returns null instead of throwing when the name is
 * missing or unknown, or when the table is empty. Every entry pairs a split-container panel path
 * with the same "OutlookStyleUI" value. Plural list views such as "MailsViewUserControl" go to
 * Panel1, and their single-item views such as "MailViewUserControl" go to Panel2.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GalneVan.Tools.SysMVPCommon;

namespace RalneLio.Tools.OutlookComponent
{
    class AttributeManager
    {
        #region Properties

        private const string CLASS_NAME = "AttributeManager";
        /// <summary>
        /// Static, so every new AttributeManager replaces the logger that all instances write to.
        /// </summary>
        private static Logger.ExceptionLogger LogObj;

        /// <summary>
        /// Filled only by init. Keys are compared case-sensitively because the default Dictionary
        /// comparer is used.
        /// </summary>
        private Dictionary<string, ViewAttributes> ViewsAttributeList;
        #endregion

        #region Constructs

        public AttributeManager()
        {
            LogObj = new Logger.ExceptionLogger(CLASS_NAME);
            // Must run after the logger is set, since init reports its failures through LogObj.
            init();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Registers twelve views as six list/item pairs. Dictionary.Add throws on a duplicate key
        /// and the catch only logs, so entries added before a failure stay and later ones are never
        /// added.
        /// </summary>
        private void init()
        {
            try
            {
                this.ViewsAttributeList = new Dictionary<string, ViewAttributes>();

                // Panel1 holds the list view; the paired item view registered next is placed in
                // Panel2.
                UserControlViewAttributes viewAttributes = new UserControlViewAttributes(
                    "nonFlickerSplitContainer.Panel1", "OutlookStyleUI");
                this.ViewsAttributeList.Add("MailsViewUserControl", viewAttributes);
                viewAttributes = null;

                viewAttributes = new UserControlViewAttributes("nonFlickerSplitContainer.Panel2", "OutlookStyleUI");
                this.ViewsAttributeList.Add("MailViewUserControl", viewAttributes);
                viewAttributes = null;

                viewAttributes = new UserControlViewAttributes(
                    "nonFlickerSplitContainer.Panel1", "OutlookStyleUI");
                this.ViewsAttributeList.Add("ContactsViewUserControl", viewAttributes);
                viewAttributes = null;

                viewAttributes = new UserControlViewAttributes("nonFlickerSplitContainer.Panel2", "OutlookStyleUI");
                this.ViewsAttributeList.Add("ContactViewUserControl", viewAttributes);
                viewAttributes = null;

                viewAttributes = new UserControlViewAttributes(
                    "nonFlickerSplitContainer.Panel1", "OutlookStyleUI");
                this.ViewsAttributeList.Add("CalendarsViewUserControl", viewAttributes);
                viewAttributes = null;

                viewAttributes = new UserControlViewAttributes("nonFlickerSplitContainer.Panel2", "OutlookStyleUI");
                this.ViewsAttributeList.Add("CalendarViewUserControl", viewAttributes);
                viewAttributes = null;

                viewAttributes = new UserControlViewAttributes(
                    "nonFlickerSplitContainer.Panel1", "OutlookStyleUI");
                this.ViewsAttributeList.Add("TasksViewUserControl", viewAttributes);
                viewAttributes = null;

                viewAttributes = new UserControlViewAttributes("nonFlickerSplitContainer.Panel2", "OutlookStyleUI");
                this.ViewsAttributeList.Add("TaskViewUserControl", viewAttributes);
                viewAttributes = null;

                viewAttributes = new UserControlViewAttributes(
                    "nonFlickerSplitContainer.Panel1", "OutlookStyleUI");
                this.ViewsAttributeList.Add("NotesViewUserControl", viewAttributes);
                viewAttributes = null;
                
                viewAttributes = new UserControlViewAttributes("nonFlickerSplitContainer.Panel2", "OutlookStyleUI");
                this.ViewsAttributeList.Add("NoteViewUserControl", viewAttributes);
                viewAttributes = null;

                viewAttributes = new UserControlViewAttributes(
                    "nonFlickerSplitContainer.Panel1", "OutlookStyleUI");
                this.ViewsAttributeList.Add("JournalsViewUserControl", viewAttributes);
                viewAttributes = null;

                viewAttributes = new UserControlViewAttributes("nonFlickerSplitContainer.Panel2", "OutlookStyleUI");
                this.ViewsAttributeList.Add("JournalViewUserControl", viewAttributes);
                viewAttributes = null;
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "init", ex);
            }

        }

        /// <summary>
        /// Returns null in three cases. A null or empty name, or an empty table, is thrown, caught
        /// and logged. An unknown name such as "InboxViewUserControl" skips the ContainsKey branch
        /// and falls through to null without any log entry.
        /// </summary>
        internal ViewAttributes GetViewAttributes(String p_Viewname)
        {
            try
            {
                if (String.IsNullOrEmpty(p_Viewname))
                {
                    throw new Exception("View name is null or empty.");
                }
                if (this.ViewsAttributeList == null || this.ViewsAttributeList.Count == 0)
                {
                    throw new Exception("View attribute list is null or empty.");
                }
                if (this.ViewsAttributeList.ContainsKey(p_Viewname))
                {
                    return this.ViewsAttributeList[p_Viewname];
                }
            }
            catch (Exception ex)
            {
                // The logged method name is "GetViewAttribute", without the final s, so that is
                // the text to search for in logs.
                LogObj.LogError(CLASS_NAME, "GetViewAttribute", ex);
            }
            return null;
        }
        #endregion
    }
}
