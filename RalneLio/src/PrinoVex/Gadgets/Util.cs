using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace PrinoVex.Gadgets
{
    /// <summary>
    /// Message boxes, the About dialog and process clean-up shared by the product's windows.
    /// </summary>
    public static class Util
    {
        #region Private Fields

        private const string CLASS_NAME = "Util";
        private static Logger.ExceptionLogger LogObj = new Logger.ExceptionLogger(CLASS_NAME);

        #endregion Private Fields

        #region Public Methods

        /// <summary>
        /// Shows p_Message in a message box captioned "Company Product", with OK or Yes/No
        /// buttons and an information or question icon, and returns the button chosen.
        /// </summary>
        public static DialogResult ShowAlert(string p_Company, string p_Product, string p_Message, Choice p_Choice, IconType p_IconType)
        {
            MessageBoxButtons l_Buttons = p_Choice == Choice.YESNO ? MessageBoxButtons.YesNo : MessageBoxButtons.OK;
            MessageBoxIcon l_Icon = p_IconType == IconType.QUESTION ? MessageBoxIcon.Question : MessageBoxIcon.Information;
            return MessageBox.Show(p_Message, p_Company + " " + p_Product, l_Buttons, l_Icon);
        }

        /// <summary>
        /// Shows a modal About dialog with the company, product, version and website.
        /// </summary>
        public static void ShowAboutUs(string p_Company, string p_Product, string p_Version, string p_Website)
        {
            using (Form l_Form = new Form())
            {
                Label l_Label = new Label();
                Button l_BtnOK = new Button();
                l_Label.AutoSize = true;
                l_Label.Location = new Point(16, 16);
                l_Label.Text = p_Product + Environment.NewLine + "Version " + p_Version + Environment.NewLine + p_Company + Environment.NewLine + p_Website;
                l_BtnOK.Text = "OK";
                l_BtnOK.DialogResult = DialogResult.OK;
                l_BtnOK.Location = new Point(224, 104);
                l_Form.Text = "About " + p_Product;
                l_Form.ClientSize = new Size(320, 140);
                l_Form.FormBorderStyle = FormBorderStyle.FixedDialog;
                l_Form.MaximizeBox = false;
                l_Form.MinimizeBox = false;
                l_Form.ShowInTaskbar = false;
                l_Form.StartPosition = FormStartPosition.CenterParent;
                l_Form.AcceptButton = l_BtnOK;
                l_Form.Controls.Add(l_Label);
                l_Form.Controls.Add(l_BtnOK);
                l_Form.ShowDialog();
            }
        }

        /// <summary>
        /// Kills the calling process when it runs under the name p_ProcessName; other running
        /// processes of that name, such as a second instance of the program, are left alone.
        /// </summary>
        public static void FindAndKillProcess(string p_ProcessName)
        {
            int l_CurrentId = Process.GetCurrentProcess().Id;
            foreach (Process l_Process in Process.GetProcessesByName(p_ProcessName))
            {
                try
                {
                    if (l_Process.Id == l_CurrentId)
                        l_Process.Kill();
                }
                catch (Exception ex)
                {
                    LogObj.LogError(CLASS_NAME, "FindAndKillProcess", ex);
                }
            }
        }

        #endregion Public Methods
    }
}
