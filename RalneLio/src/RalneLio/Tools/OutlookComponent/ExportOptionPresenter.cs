using System;
using System.IO;
using System.Windows.Forms;

namespace RalneLio.Tools.OutlookComponent
{
    /// <summary>
    /// Presenter of ExportOptionView: fills its texts and handles Browse, Export and Cancel. The
    /// destination is kept in the view's DestPath: a .pst file for PST (the caller splits it into
    /// folder and file name), a folder for MSG, EML and PDF.
    /// </summary>
    internal class ExportOptionPresenter
    {
        #region Constants
        private const string CLASS_NAME = "ExportOptionPresenter";
        private const string NO_DESTINATION = "Please select an existing destination.";
        #endregion

        #region Data Members
        private static Logger.ExceptionLogger LogObj;
        private ExportOptionView m_View;
        #endregion

        #region Constructor
        public ExportOptionPresenter(ExportOptionView p_View)
        {
            LogObj = new Logger.ExceptionLogger(CLASS_NAME);
            m_View = p_View;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Sets the texts of the view's controls.
        /// </summary>
        internal void InitializeControlTextFromResource()
        {
            try
            {
                m_View.sysLabel_TitleText = "Export Options";
                m_View.sysgroupBox_ExportAsText = "Export As";
                m_View.sysRadioBtn_PSTText = "PST";
                m_View.sysRadioBtn_MSGText = "MSG";
                m_View.sysRadioBtn_EMLText = "EML";
                m_View.sysRadioBtn_PDFText = "PDF";
                m_View.sysLabel_PSTDescpnText = "(exports as Microsoft Outlook (.pst) files.)";
                m_View.sysLabel_MSGDescpnText = "(exports as Mail message (.msg) files.)";
                m_View.sysLabelEMLDescpnText = "(exports as (.eml) files. Applicable only for mails)";
                m_View.sysLabelPDFDecpnText = "(exports as (.pdf) files.)";
                m_View.sysGrpBox_NamConvText = "Naming Convention(applicable only for mails)";
                m_View.sysGroupBox_DestText = "Destination";
                m_View.sysButton_BrowseText = "Browse";
                m_View.sysButton_ExportText = "Export";
                m_View.sysButton_CancelText = "Cancel";
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "InitializeControlTextFromResource", ex);
            }
        }

        /// <summary>
        /// Closes the view for export when the destination folder exists (for PST, the folder of
        /// the chosen file); otherwise tells the user and keeps the view open.
        /// </summary>
        internal void ExportClicked()
        {
            try
            {
                string l_Folder = m_View.DestPath;
                if (!string.IsNullOrEmpty(l_Folder) && m_View.ExpType == Common.ExportType.PST)
                    l_Folder = Path.GetDirectoryName(l_Folder);

                if (string.IsNullOrEmpty(l_Folder) || !Directory.Exists(l_Folder))
                {
                    PrinoVex.Gadgets.Util.ShowAlert(Common.Strings.Company, Common.Strings.Product, NO_DESTINATION,
                        PrinoVex.Gadgets.Choice.OK, PrinoVex.Gadgets.IconType.INFORMATION);
                    return;
                }
                // Setting ExportCanceled closes the view.
                m_View.ExportCanceled = false;
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "ExportClicked", ex);
            }
        }

        /// <summary>
        /// Asks for the destination (a .pst file for PST, else a folder) and shows it in the box.
        /// </summary>
        internal void BrowseClicked()
        {
            try
            {
                string l_Path = null;
                if (m_View.ExpType == Common.ExportType.PST)
                {
                    using (SaveFileDialog l_Dialog = new SaveFileDialog())
                    {
                        l_Dialog.Filter = "Outlook data file (*.pst)|*.pst";
                        if (l_Dialog.ShowDialog(m_View) == DialogResult.OK)
                            l_Path = l_Dialog.FileName;
                    }
                }
                else
                {
                    using (FolderBrowserDialog l_Dialog = new FolderBrowserDialog())
                    {
                        if (l_Dialog.ShowDialog(m_View) == DialogResult.OK)
                            l_Path = l_Dialog.SelectedPath;
                    }
                }

                if (l_Path != null)
                {
                    m_View.DestPath = l_Path;
                    m_View.sysTextBoxText = l_Path;
                }
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "BrowseClicked", ex);
            }
        }

        /// <summary>
        /// Marks the export as canceled, which closes the view.
        /// </summary>
        internal void CancelClicked()
        {
            try
            {
                m_View.ExportCanceled = true;
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "CancelClicked", ex);
            }
        }

        #endregion
    }
}
