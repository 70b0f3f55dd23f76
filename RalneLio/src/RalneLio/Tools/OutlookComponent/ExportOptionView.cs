/*
 * A WinForms dialog where the user picks an export format (PST, MSG, EML or PDF), a file naming
 * convention and a destination folder, and then clicks Export or Cancel. Button clicks are passed
 * to an ExportOptionPresenter that is built with this form. The presenter reads the user's choices
 * through the internal properties and fills control captions through the setter-only text
 * properties. The constructor's order matters: the controls must exist before the presenter is
 * created and before Init asks it to load captions. Each event handler catches and logs its own
 * exceptions instead of letting them propagate.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace RalneLio.Tools.OutlookComponent
{
    public class ExportOptionView : GalneVan.Tools.SysForm.SysForm
    {
        #region Constants & Enum
        /// <summary>
        /// Used as the logger's source name, as the form's Name, and as the class argument in every
        /// LogError call.
        /// </summary>
        private const string CLASS_NAME = "ExportOptionView";
        #endregion

        #region Data Members
        private string destPath;
        private Common.ExportType expType;
        private Common.NamingConvention nameConv;
        /// <summary>
        /// Written only through ExportCanceled, whose setter also closes the form.
        /// </summary>
        private bool expCanceled;
        /// <summary>
        /// Created in the constructor with this view and used by the Export, Browse and Cancel
        /// handlers and by Init.
        /// </summary>
        private ExportOptionPresenter m_ExpOptPresenterObj;
        #endregion

        #region Controls
        private System.ComponentModel.IContainer components = null;
        private GalneVan.Tools.SysTableLayout.SysTableLayoutPanel sysTableLayoutPanel_Main;
        private GalneVan.Tools.SysPanel.SysPanel sysPanel_Title;
        private GalneVan.Tools.SysButton.SysLabel sysLabel_Title;
        private GalneVan.Tools.SysPanel.SysPanel sysPanel_Bottom;
        private GalneVan.Tools.SysButton.SysButton sysButton_Cancel;
        private GalneVan.Tools.SysButton.SysButton sysButton_Export;
        private GalneVan.Tools.SysPanel.SysPanel sysPanel_Body;
        private GalneVan.Tools.SysButton.SysGroupBox sysgroupBox_ExportAs;
        private GalneVan.Tools.SysButton.SysButton sysButton_Browse;
        private GalneVan.Tools.SysTableLayout.SysTextBox sysTextBox_DestPath;
        private GalneVan.Tools.SysRadioButton.SysRadioButton sysRadioBtn_EML;
        private GalneVan.Tools.SysRadioButton.SysRadioButton sysRadioBtn_MSG;
        private GalneVan.Tools.SysRadioButton.SysRadioButton sysRadioBtn_PST;
        private GalneVan.Tools.SysButton.SysLabel sysLabel_PSTDescpn;
        private GalneVan.Tools.SysButton.SysLabel sysLabel_MSGDescpn;
        private GalneVan.Tools.SysButton.SysLabel sysLabelEMLDescpn;
        private GalneVan.Tools.SysButton.SysGroupBox sysGrpBox_NamConv;
        private System.Windows.Forms.ComboBox comboBox_NamConv;
        private GalneVan.Tools.SysButton.SysGroupBox sysGroupBox_Dest;
        private GalneVan.Tools.SysButton.SysLabel sysLabelPDFDecpn;
        private GalneVan.Tools.SysRadioButton.SysRadioButton sysRadioBtnPDF;
        #endregion
        
        #region Property 
        /// <summary>
        /// Holds the destination chosen for the export: set by Browse, and read from the text box
        /// when Export is clicked, so a typed path is used too.
        /// </summary>
        internal string DestPath
        {
            get { return destPath; }
            set { destPath = value; }
        }

        /// <summary>
        /// Set to PST by Init, then changed by whichever format radio button becomes checked.
        /// </summary>
        internal Common.ExportType ExpType
        {
            get { return expType; }
            set { expType = value; }
        }
        
        /// <summary>
        /// Setting this closes the form for either value, so a single assignment both records the
        /// outcome and dismisses the dialog.
        /// </summary>
        internal bool ExportCanceled
        {
            get { return expCanceled; }
            set { expCanceled = value;
            this.Close();
            }
        }

        /// <summary>
        /// Changed only by the naming combo box handler, so it keeps its default enum value until a
        /// recognised entry is selected.
        /// </summary>
        internal Common.NamingConvention NameConv
        {
            get { return nameConv; }
            set { nameConv = value; }
        }

        /// <summary>
        /// These write-only properties let the caller set captions, such as localized ones, without
        /// direct access to the controls.
        /// </summary>
        internal string sysTextBoxText
        {
            set { sysTextBox_DestPath.Text = value; }
        }
        internal string sysLabel_TitleText
        {
            set { sysLabel_Title.Text = value; }
        }
        internal string sysgroupBox_ExportAsText
        {
            set { sysgroupBox_ExportAs.Text = value; }
        }
        internal string sysRadioBtn_PSTText
        {
            set { sysRadioBtn_PST.Text = value; }
        }
        internal string sysRadioBtn_MSGText
        {
            set { sysRadioBtn_MSG.Text = value; }
        }
        internal string sysRadioBtn_EMLText
        {
            set { sysRadioBtn_EML.Text = value; }
        }
        internal string sysRadioBtn_PDFText
        {
            set { sysRadioBtnPDF.Text = value; }
        }
        internal string sysLabel_PSTDescpnText
        {
            set { sysLabel_PSTDescpn.Text = value; }
        }
        internal string sysLabel_MSGDescpnText
        {
            set { sysLabel_MSGDescpn.Text = value; }
        }
        internal string sysLabelEMLDescpnText
        {
            set { sysLabelEMLDescpn.Text = value; }
        }
        internal string sysLabelPDFDecpnText
        {
            set { sysLabelPDFDecpn.Text = value; }
        }
        internal string sysGrpBox_NamConvText
        {
            set { sysGrpBox_NamConv.Text = value; }
        }
        internal string sysGroupBox_DestText
        {
            set { sysGroupBox_Dest.Text = value; }
        }
        internal string sysButton_BrowseText
        {
            set { sysButton_Browse.Text = value; }
        }
        internal string sysButton_ExportText
        {
            set { sysButton_Export.Text = value; }
        }
        internal string sysButton_CancelText
        {
            set { sysButton_Cancel.Text = value; }
        }
        #endregion

        #region Constructor
        public ExportOptionView()
        {
            // Must run first, because Init and the presenter's caption loading both write to
            // controls that are created here.
            InitializeComponent();
            // Assigns the logger to a static field on the SysForm base, so it replaces the logger
            // shared by every form that uses that field.
            GalneVan.Tools.SysForm.SysForm.m_objLogFile = new Logger.ExceptionLogger(CLASS_NAME);
            // Must exist before Init runs, because Init calls into the presenter.
            m_ExpOptPresenterObj = new ExportOptionPresenter(this);
            Init();
        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out a one-column table with three rows: a 25px title row, a 32px button row and a
        /// body row that gets the rest (309 - 25 - 32 = 252px). The naming group and its combo box
        /// start disabled, and PST starts checked.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExportOptionView));
            this.sysTableLayoutPanel_Main = new GalneVan.Tools.SysTableLayout.SysTableLayoutPanel();
            this.sysPanel_Title = new GalneVan.Tools.SysPanel.SysPanel();
            this.sysLabel_Title = new GalneVan.Tools.SysButton.SysLabel();
            this.sysPanel_Bottom = new GalneVan.Tools.SysPanel.SysPanel();
            this.sysButton_Cancel = new GalneVan.Tools.SysButton.SysButton();
            this.sysButton_Export = new GalneVan.Tools.SysButton.SysButton();
            this.sysPanel_Body = new GalneVan.Tools.SysPanel.SysPanel();
            this.sysGroupBox_Dest = new GalneVan.Tools.SysButton.SysGroupBox();
            this.sysTextBox_DestPath = new GalneVan.Tools.SysTableLayout.SysTextBox();
            this.sysButton_Browse = new GalneVan.Tools.SysButton.SysButton();
            this.sysGrpBox_NamConv = new GalneVan.Tools.SysButton.SysGroupBox();
            this.comboBox_NamConv = new System.Windows.Forms.ComboBox();
            this.sysgroupBox_ExportAs = new GalneVan.Tools.SysButton.SysGroupBox();
            this.sysLabelPDFDecpn = new GalneVan.Tools.SysButton.SysLabel();
            this.sysRadioBtnPDF = new GalneVan.Tools.SysRadioButton.SysRadioButton();
            this.sysLabelEMLDescpn = new GalneVan.Tools.SysButton.SysLabel();
            this.sysLabel_MSGDescpn = new GalneVan.Tools.SysButton.SysLabel();
            this.sysLabel_PSTDescpn = new GalneVan.Tools.SysButton.SysLabel();
            this.sysRadioBtn_EML = new GalneVan.Tools.SysRadioButton.SysRadioButton();
            this.sysRadioBtn_MSG = new GalneVan.Tools.SysRadioButton.SysRadioButton();
            this.sysRadioBtn_PST = new GalneVan.Tools.SysRadioButton.SysRadioButton();
            this.sysTableLayoutPanel_Main.SuspendLayout();
            this.sysPanel_Title.SuspendLayout();
            this.sysPanel_Bottom.SuspendLayout();
            this.sysPanel_Body.SuspendLayout();
            this.sysGroupBox_Dest.SuspendLayout();
            this.sysGrpBox_NamConv.SuspendLayout();
            this.sysgroupBox_ExportAs.SuspendLayout();
            this.SuspendLayout();
            // 
            // sysTableLayoutPanel_Main
            // 
            this.sysTableLayoutPanel_Main.ColumnCount = 1;
            this.sysTableLayoutPanel_Main.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.sysTableLayoutPanel_Main.Controls.Add(this.sysPanel_Title, 0, 0);
            this.sysTableLayoutPanel_Main.Controls.Add(this.sysPanel_Bottom, 0, 2);
            this.sysTableLayoutPanel_Main.Controls.Add(this.sysPanel_Body, 0, 1);
            this.sysTableLayoutPanel_Main.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysTableLayoutPanel_Main.Location = new System.Drawing.Point(0, 0);
            this.sysTableLayoutPanel_Main.Margin = new System.Windows.Forms.Padding(0);
            this.sysTableLayoutPanel_Main.Name = "sysTableLayoutPanel_Main";
            this.sysTableLayoutPanel_Main.RowCount = 3;
            this.sysTableLayoutPanel_Main.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.sysTableLayoutPanel_Main.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.sysTableLayoutPanel_Main.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.sysTableLayoutPanel_Main.Size = new System.Drawing.Size(473, 309);
            this.sysTableLayoutPanel_Main.TabIndex = 0;
            // 
            // sysPanel_Title
            // 
            this.sysPanel_Title.BackgroundImage = RalneLio.Tools.OutlookComponent.Properties.Resources.TitleBack;
            this.sysPanel_Title.Controls.Add(this.sysLabel_Title);
            this.sysPanel_Title.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysPanel_Title.DoubleBuffer = false;
            this.sysPanel_Title.IsCurledEdge = false;
            this.sysPanel_Title.Location = new System.Drawing.Point(0, 0);
            this.sysPanel_Title.Margin = new System.Windows.Forms.Padding(0);
            this.sysPanel_Title.Name = "sysPanel_Title";
            this.sysPanel_Title.PanelBorderColor = GalneVan.Tools.SysPanel.SysPanel.MyEnum.Default;
            this.sysPanel_Title.Size = new System.Drawing.Size(473, 25);
            this.sysPanel_Title.TabIndex = 0;
            // 
            // sysLabel_Title
            // 
            this.sysLabel_Title.AutoSize = true;
            this.sysLabel_Title.BackColor = System.Drawing.Color.Transparent;
            this.sysLabel_Title.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sysLabel_Title.ForeColor = System.Drawing.Color.White;
            this.sysLabel_Title.Location = new System.Drawing.Point(4, 5);
            this.sysLabel_Title.Name = "sysLabel_Title";
            this.sysLabel_Title.Size = new System.Drawing.Size(90, 15);
            this.sysLabel_Title.TabIndex = 0;
            this.sysLabel_Title.Text = "Export Options";
            // 
            // sysPanel_Bottom
            // 
            this.sysPanel_Bottom.BackgroundImage = RalneLio.Tools.OutlookComponent.Properties.Resources.back3;
            this.sysPanel_Bottom.Controls.Add(this.sysButton_Cancel);
            this.sysPanel_Bottom.Controls.Add(this.sysButton_Export);
            this.sysPanel_Bottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysPanel_Bottom.DoubleBuffer = false;
            this.sysPanel_Bottom.IsCurledEdge = false;
            this.sysPanel_Bottom.Location = new System.Drawing.Point(0, 277);
            this.sysPanel_Bottom.Margin = new System.Windows.Forms.Padding(0);
            this.sysPanel_Bottom.Name = "sysPanel_Bottom";
            this.sysPanel_Bottom.PanelBorderColor = GalneVan.Tools.SysPanel.SysPanel.MyEnum.Default;
            this.sysPanel_Bottom.Size = new System.Drawing.Size(473, 32);
            this.sysPanel_Bottom.TabIndex = 1;
            // 
            // sysButton_Cancel
            // 
            this.sysButton_Cancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.sysButton_Cancel.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sysButton_Cancel.ForeColor = System.Drawing.Color.MidnightBlue;
            this.sysButton_Cancel.Location = new System.Drawing.Point(392, 4);
            this.sysButton_Cancel.Name = "sysButton_Cancel";
            this.sysButton_Cancel.Size = new System.Drawing.Size(75, 23);
            this.sysButton_Cancel.TabIndex = 1;
            this.sysButton_Cancel.Text = "Cancel";
            this.sysButton_Cancel.UseVisualStyleBackColor = true;
            this.sysButton_Cancel.Click += new System.EventHandler(this.sysButton_Cancel_Click);
            // 
            // sysButton_Export
            // 
            this.sysButton_Export.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.sysButton_Export.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sysButton_Export.ForeColor = System.Drawing.Color.MidnightBlue;
            this.sysButton_Export.Location = new System.Drawing.Point(311, 4);
            this.sysButton_Export.Name = "sysButton_Export";
            this.sysButton_Export.Size = new System.Drawing.Size(75, 23);
            this.sysButton_Export.TabIndex = 0;
            this.sysButton_Export.Text = "Export";
            this.sysButton_Export.UseVisualStyleBackColor = true;
            this.sysButton_Export.Click += new System.EventHandler(this.sysButton_Export_Click);
            // 
            // sysPanel_Body
            // 
            this.sysPanel_Body.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(237)))), ((int)(((byte)(254)))));
            this.sysPanel_Body.Controls.Add(this.sysGroupBox_Dest);
            this.sysPanel_Body.Controls.Add(this.sysGrpBox_NamConv);
            this.sysPanel_Body.Controls.Add(this.sysgroupBox_ExportAs);
            this.sysPanel_Body.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysPanel_Body.DoubleBuffer = false;
            this.sysPanel_Body.IsCurledEdge = false;
            this.sysPanel_Body.Location = new System.Drawing.Point(0, 25);
            this.sysPanel_Body.Margin = new System.Windows.Forms.Padding(0);
            this.sysPanel_Body.Name = "sysPanel_Body";
            this.sysPanel_Body.PanelBorderColor = GalneVan.Tools.SysPanel.SysPanel.MyEnum.Default;
            this.sysPanel_Body.Size = new System.Drawing.Size(473, 252);
            this.sysPanel_Body.TabIndex = 2;
            // 
            // sysGroupBox_Dest
            // 
            this.sysGroupBox_Dest.Controls.Add(this.sysTextBox_DestPath);
            this.sysGroupBox_Dest.Controls.Add(this.sysButton_Browse);
            this.sysGroupBox_Dest.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sysGroupBox_Dest.ForeColor = System.Drawing.Color.MidnightBlue;
            this.sysGroupBox_Dest.Location = new System.Drawing.Point(0, 195);
            this.sysGroupBox_Dest.Name = "sysGroupBox_Dest";
            this.sysGroupBox_Dest.Size = new System.Drawing.Size(473, 50);
            this.sysGroupBox_Dest.TabIndex = 4;
            this.sysGroupBox_Dest.TabStop = false;
            this.sysGroupBox_Dest.Text = "Destination";
            // 
            // sysTextBox_DestPath
            // 
            this.sysTextBox_DestPath.Location = new System.Drawing.Point(9, 22);
            this.sysTextBox_DestPath.Name = "sysTextBox_DestPath";
            this.sysTextBox_DestPath.Size = new System.Drawing.Size(358, 22);
            this.sysTextBox_DestPath.TabIndex = 1;
            // 
            // sysButton_Browse
            // 
            this.sysButton_Browse.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.sysButton_Browse.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sysButton_Browse.Location = new System.Drawing.Point(383, 20);
            this.sysButton_Browse.Name = "sysButton_Browse";
            this.sysButton_Browse.Size = new System.Drawing.Size(75, 23);
            this.sysButton_Browse.TabIndex = 2;
            this.sysButton_Browse.Text = "Browse";
            this.sysButton_Browse.UseVisualStyleBackColor = true;
            this.sysButton_Browse.Click += new System.EventHandler(this.sysButton_Browse_Click);
            // 
            // sysGrpBox_NamConv
            // 
            this.sysGrpBox_NamConv.Controls.Add(this.comboBox_NamConv);
            this.sysGrpBox_NamConv.Enabled = false;
            this.sysGrpBox_NamConv.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sysGrpBox_NamConv.ForeColor = System.Drawing.Color.MidnightBlue;
            this.sysGrpBox_NamConv.Location = new System.Drawing.Point(0, 134);
            this.sysGrpBox_NamConv.Name = "sysGrpBox_NamConv";
            this.sysGrpBox_NamConv.Size = new System.Drawing.Size(473, 53);
            this.sysGrpBox_NamConv.TabIndex = 3;
            this.sysGrpBox_NamConv.TabStop = false;
            this.sysGrpBox_NamConv.Text = "Naming Convention(applicable only for mails)";
            // 
            // comboBox_NamConv
            // 
            this.comboBox_NamConv.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_NamConv.Enabled = false;
            this.comboBox_NamConv.FormattingEnabled = true;
            this.comboBox_NamConv.Location = new System.Drawing.Point(9, 21);
            this.comboBox_NamConv.Name = "comboBox_NamConv";
            this.comboBox_NamConv.Size = new System.Drawing.Size(449, 21);
            this.comboBox_NamConv.TabIndex = 0;
            this.comboBox_NamConv.SelectedIndexChanged += new System.EventHandler(this.comboBox_NamConv_SelectedIndexChanged);
            // 
            // sysgroupBox_ExportAs
            // 
            this.sysgroupBox_ExportAs.Controls.Add(this.sysLabelPDFDecpn);
            this.sysgroupBox_ExportAs.Controls.Add(this.sysRadioBtnPDF);
            this.sysgroupBox_ExportAs.Controls.Add(this.sysLabelEMLDescpn);
            this.sysgroupBox_ExportAs.Controls.Add(this.sysLabel_MSGDescpn);
            this.sysgroupBox_ExportAs.Controls.Add(this.sysLabel_PSTDescpn);
            this.sysgroupBox_ExportAs.Controls.Add(this.sysRadioBtn_EML);
            this.sysgroupBox_ExportAs.Controls.Add(this.sysRadioBtn_MSG);
            this.sysgroupBox_ExportAs.Controls.Add(this.sysRadioBtn_PST);
            this.sysgroupBox_ExportAs.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sysgroupBox_ExportAs.ForeColor = System.Drawing.Color.MidnightBlue;
            this.sysgroupBox_ExportAs.Location = new System.Drawing.Point(0, 7);
            this.sysgroupBox_ExportAs.Name = "sysgroupBox_ExportAs";
            this.sysgroupBox_ExportAs.Size = new System.Drawing.Size(473, 121);
            this.sysgroupBox_ExportAs.TabIndex = 0;
            this.sysgroupBox_ExportAs.TabStop = false;
            this.sysgroupBox_ExportAs.Text = "Export As";
            // 
            // sysLabelPDFDecpn
            // 
            this.sysLabelPDFDecpn.AutoSize = true;
            this.sysLabelPDFDecpn.Font = new System.Drawing.Font("Segoe UI Light", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sysLabelPDFDecpn.ForeColor = System.Drawing.Color.Blue;
            this.sysLabelPDFDecpn.Location = new System.Drawing.Point(52, 96);
            this.sysLabelPDFDecpn.Name = "sysLabelPDFDecpn";
            this.sysLabelPDFDecpn.Size = new System.Drawing.Size(107, 13);
            this.sysLabelPDFDecpn.TabIndex = 7;
            this.sysLabelPDFDecpn.Text = "(exports as (.pdf) files.)";
            // 
            // sysRadioBtnPDF
            // 
            this.sysRadioBtnPDF.AutoSize = true;
            this.sysRadioBtnPDF.Location = new System.Drawing.Point(9, 94);
            this.sysRadioBtnPDF.Name = "sysRadioBtnPDF";
            this.sysRadioBtnPDF.Size = new System.Drawing.Size(46, 17);
            this.sysRadioBtnPDF.TabIndex = 6;
            this.sysRadioBtnPDF.TabStop = true;
            this.sysRadioBtnPDF.Text = "PDF";
            this.sysRadioBtnPDF.UseVisualStyleBackColor = true;
            this.sysRadioBtnPDF.CheckedChanged += new System.EventHandler(this.sysRadioBtnPDF_CheckedChanged);
            // 
            // sysLabelEMLDescpn
            // 
            this.sysLabelEMLDescpn.AutoSize = true;
            this.sysLabelEMLDescpn.Font = new System.Drawing.Font("Segoe UI Light", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sysLabelEMLDescpn.ForeColor = System.Drawing.Color.Blue;
            this.sysLabelEMLDescpn.Location = new System.Drawing.Point(53, 71);
            this.sysLabelEMLDescpn.Name = "sysLabelEMLDescpn";
            this.sysLabelEMLDescpn.Size = new System.Drawing.Size(222, 13);
            this.sysLabelEMLDescpn.TabIndex = 5;
            this.sysLabelEMLDescpn.Text = "(exports as (.eml) files. Applicable only for mails)";
            // 
            // sysLabel_MSGDescpn
            // 
            this.sysLabel_MSGDescpn.AutoSize = true;
            this.sysLabel_MSGDescpn.Font = new System.Drawing.Font("Segoe UI Light", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sysLabel_MSGDescpn.ForeColor = System.Drawing.Color.Blue;
            this.sysLabel_MSGDescpn.Location = new System.Drawing.Point(55, 48);
            this.sysLabel_MSGDescpn.Name = "sysLabel_MSGDescpn";
            this.sysLabel_MSGDescpn.Size = new System.Drawing.Size(175, 13);
            this.sysLabel_MSGDescpn.TabIndex = 4;
            this.sysLabel_MSGDescpn.Text = "(exports as Mail message (.msg) files.)";
            // 
            // sysLabel_PSTDescpn
            // 
            this.sysLabel_PSTDescpn.AutoSize = true;
            this.sysLabel_PSTDescpn.Font = new System.Drawing.Font("Segoe UI Light", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sysLabel_PSTDescpn.ForeColor = System.Drawing.Color.Blue;
            this.sysLabel_PSTDescpn.Location = new System.Drawing.Point(49, 25);
            this.sysLabel_PSTDescpn.Name = "sysLabel_PSTDescpn";
            this.sysLabel_PSTDescpn.Size = new System.Drawing.Size(191, 13);
            this.sysLabel_PSTDescpn.TabIndex = 3;
            this.sysLabel_PSTDescpn.Text = "(exports as Microsoft Outllook (.pst) files.)";
            // 
            // sysRadioBtn_EML
            // 
            this.sysRadioBtn_EML.AutoSize = true;
            this.sysRadioBtn_EML.Location = new System.Drawing.Point(9, 69);
            this.sysRadioBtn_EML.Name = "sysRadioBtn_EML";
            this.sysRadioBtn_EML.Size = new System.Drawing.Size(48, 17);
            this.sysRadioBtn_EML.TabIndex = 2;
            this.sysRadioBtn_EML.TabStop = true;
            this.sysRadioBtn_EML.Text = "EML";
            this.sysRadioBtn_EML.UseVisualStyleBackColor = true;
            this.sysRadioBtn_EML.CheckedChanged += new System.EventHandler(this.sysRadioBtn_EML_CheckedChanged);
            // 
            // sysRadioBtn_MSG
            // 
            this.sysRadioBtn_MSG.AutoSize = true;
            this.sysRadioBtn_MSG.Location = new System.Drawing.Point(9, 46);
            this.sysRadioBtn_MSG.Name = "sysRadioBtn_MSG";
            this.sysRadioBtn_MSG.Size = new System.Drawing.Size(50, 17);
            this.sysRadioBtn_MSG.TabIndex = 1;
            this.sysRadioBtn_MSG.TabStop = true;
            this.sysRadioBtn_MSG.Text = "MSG";
            this.sysRadioBtn_MSG.UseVisualStyleBackColor = true;
            this.sysRadioBtn_MSG.CheckedChanged += new System.EventHandler(this.sysRadioBtn_MSG_CheckedChanged);
            // 
            // sysRadioBtn_PST
            // 
            this.sysRadioBtn_PST.AutoSize = true;
            this.sysRadioBtn_PST.Checked = true;
            this.sysRadioBtn_PST.Location = new System.Drawing.Point(9, 23);
            this.sysRadioBtn_PST.Name = "sysRadioBtn_PST";
            this.sysRadioBtn_PST.Size = new System.Drawing.Size(44, 17);
            this.sysRadioBtn_PST.TabIndex = 0;
            this.sysRadioBtn_PST.TabStop = true;
            this.sysRadioBtn_PST.Text = "PST";
            this.sysRadioBtn_PST.UseVisualStyleBackColor = true;
            this.sysRadioBtn_PST.CheckedChanged += new System.EventHandler(this.sysRadioBtn_PST_CheckedChanged);
            // 
            // ExportOptionView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(473, 309);
            this.ControlBox = false;
            this.Controls.Add(this.sysTableLayoutPanel_Main);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = CLASS_NAME;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "";
            this.sysTableLayoutPanel_Main.ResumeLayout(false);
            this.sysPanel_Title.ResumeLayout(false);
            this.sysPanel_Title.PerformLayout();
            this.sysPanel_Bottom.ResumeLayout(false);
            this.sysPanel_Body.ResumeLayout(false);
            this.sysGroupBox_Dest.ResumeLayout(false);
            this.sysGroupBox_Dest.PerformLayout();
            this.sysGrpBox_NamConv.ResumeLayout(false);
            this.sysgroupBox_ExportAs.ResumeLayout(false);
            this.sysgroupBox_ExportAs.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        #region Methods

        private void Init()
        {
            try
            {
                // Set explicitly because PST is checked in the designer before its CheckedChanged
                // handler is attached, so that handler does not run at load.
                ExpType =  Common.ExportType.PST;
                m_ExpOptPresenterObj.InitializeControlTextFromResource();
            }
            catch (Exception ex)
            {
                GalneVan.Tools.SysForm.SysForm.m_objLogFile.LogError(CLASS_NAME, "Init", ex);
            }
        }

        /// <summary>
        /// Export is clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void sysButton_Export_Click(object sender, EventArgs e)
        {
            try
            {
                // Done before ExportClicked so that DestPath holds the text box's current contents
                // when the presenter is called.
                DestPath = sysTextBox_DestPath.Text;
                m_ExpOptPresenterObj.ExportClicked();
            }
            catch (Exception ex)
            {
                GalneVan.Tools.SysForm.SysForm.m_objLogFile.LogError(CLASS_NAME,
                    "sysButton_Export_Click", ex);
            }
        }

        /// <summary>
        /// Browse is clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void sysButton_Browse_Click(object sender, EventArgs e)
        {
            try
            {
                m_ExpOptPresenterObj.BrowseClicked();
            }
            catch (Exception ex)
            {
                GalneVan.Tools.SysForm.SysForm.m_objLogFile.LogError(CLASS_NAME, "sysButton_Browse_Click", ex);
            }
        }

        /// <summary>
        /// PST radio button is checked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void sysRadioBtn_PST_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // CheckedChanged fires both on the button that loses its check and on the one that
                // gains it. For example, switching from PST to MSG runs this handler while PST is
                // unchecked, and the guard makes it do nothing, so only the newly checked handler
                // sets ExpType.
                if(sysRadioBtn_PST.Checked)
                {
                    ExpType = Common.ExportType.PST;
                    // PST is the only format that disables the naming convention controls. MSG,
                    // EML and PDF enable them.
                    comboBox_NamConv.Enabled = false;
                    this.sysGrpBox_NamConv.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                GalneVan.Tools.SysForm.SysForm.m_objLogFile.LogError(CLASS_NAME,
                    "sysRadioBtn_PST_CheckedChanged", ex);
            }
        }

        /// <summary>
        /// MSG radio button is checked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void sysRadioBtn_MSG_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (sysRadioBtn_MSG.Checked)
                {
                    // Enabling the group box and the combo box together matters, because the
                    // designer disables both and a control stays unusable while its parent group
                    // is disabled.
                    ExpType = Common.ExportType.MSG;
                    comboBox_NamConv.Enabled = true;
                    this.sysGrpBox_NamConv.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                GalneVan.Tools.SysForm.SysForm.m_objLogFile.LogError(CLASS_NAME,
                "sysRadioBtn_MSG_CheckedChanged", ex);
            }
        }

        /// <summary>
        /// EML radio button is checked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void sysRadioBtn_EML_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (sysRadioBtn_EML.Checked)
                {
                    ExpType = Common.ExportType.EML;
                    comboBox_NamConv.Enabled = true;
                    this.sysGrpBox_NamConv.Enabled = true;
                }

            }
            catch (Exception ex)
            {
                GalneVan.Tools.SysForm.SysForm.m_objLogFile.LogError(CLASS_NAME,
                "sysRadioBtn_EML_CheckedChanged", ex);
            }
        }

        /// <summary>
        /// Cancel button is clicked.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void sysButton_Cancel_Click(object sender, EventArgs e)
        {
            try
            {
                // The form does not close here. It closes only when ExportCanceled is assigned.
                m_ExpOptPresenterObj.CancelClicked();
            }
            catch (Exception ex)
            {
                GalneVan.Tools.SysForm.SysForm.m_objLogFile.LogError(CLASS_NAME, "sysButton_Cancel_Click", ex);
            }
        }

        private bool CheckIfMailsSelectedForExport()
        {
            return false;
        }

        internal void AddNamingConvToComboBox(List<string> p_NameConvLst)
        {
            try
            {
                // Items are appended without clearing first, so calling this twice adds every name
                // twice.
                for (int i = 0; i < p_NameConvLst.Count; i++)
                {
                    comboBox_NamConv.Items.Add(p_NameConvLst[i]);
                }

                // Selecting the first entry fires SelectedIndexChanged, because the index moves
                // from -1 to 0, and that sets NameConv. An empty list makes Items[0] throw, and a
                // null list throws at Count. Either exception is logged and leaves NameConv at its
                // default.
                comboBox_NamConv.SelectedItem = Convert.ToString(comboBox_NamConv.Items[0]);
            }
            catch (Exception ex)
            {
                GalneVan.Tools.SysForm.SysForm.m_objLogFile.LogError(CLASS_NAME, "AddNamingConvToComboBox", ex);
            }
        }

        private void comboBox_NamConv_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Maps the displayed text to the enum by exact string match, so entries added
                // through AddNamingConvToComboBox must use these exact spellings. For example,
                // "Date(YYYY-MM-DD)+Subject" becomes Date_YYYY_MM_DD_Subject. Text that matches no
                // case leaves NameConv unchanged. A null SelectedItem throws, and the exception is
                // logged.
                switch (comboBox_NamConv.SelectedItem.ToString())
                {
                    case "Subject":
                        NameConv = Common.NamingConvention.Subject;
                        break;

                    case "Subject+Date(DD-MM-YYYY)":
                        NameConv = Common.NamingConvention.Subject_Date_DD_MM_YYYY;
                        break;

                    case "From+Subject+Date(YYYY-MM-DD)":
                        NameConv = Common.NamingConvention.From_Subject_Date_YYYY_MM_DD;
                        break;

                    case "Date(DD-MM-YYYY)+From+Subject":
                        NameConv = Common.NamingConvention.Date_DD_MM_YYYY_From_Subject;
                        break;

                    case "Date(YYYY-MM-DD)+From+Subject":
                        NameConv = Common.NamingConvention.Date_YYYY_MM_DD_From_Subject;
                        break;

                    case "Date(MM-DD-YYYY)+Subject+From":
                        NameConv = Common.NamingConvention.Date_MM_DD_YYYY_Subject_From;
                        break;

                    case "Date(YYYY-MM-DD)+Subject":
                        NameConv = Common.NamingConvention.Date_YYYY_MM_DD_Subject;
                        break;
                }
            }
            catch (Exception ex)
            {
                GalneVan.Tools.SysForm.SysForm.m_objLogFile.LogError(CLASS_NAME,
              "comboBox_NamConv_SelectedIndexChanged", ex);
            }
        }

        /// <summary>
        /// PDF radio button is checked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void sysRadioBtnPDF_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (sysRadioBtnPDF.Checked)
                {
                    // Unlike PST, PDF enables the naming convention controls, the same as MSG and
                    // EML.
                    ExpType = Common.ExportType.PDF;
                    comboBox_NamConv.Enabled = true;
                    this.sysGrpBox_NamConv.Enabled = true;
                }

            }
            catch (Exception ex)
            {
                GalneVan.Tools.SysForm.SysForm.m_objLogFile.LogError(CLASS_NAME,
                "sysRadioBtnPDF_CheckedChanged", ex);
            }
        }
        #endregion
    }
}
