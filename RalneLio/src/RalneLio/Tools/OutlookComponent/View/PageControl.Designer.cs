using GalneVan.Tools.SysDataGridView;
namespace RalneLio.Tools.OutlookComponent.View
{
    partial class PageControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.sysTableLayoutPanelMain = new GalneVan.Tools.SysTableLayout.SysTableLayoutPanel();
            this.sysPanelHeader = new GalneVan.Tools.SysPanel.SysPanel();
            this.btnGo = new System.Windows.Forms.Button();
            this.txtSearch = new GalneVan.Tools.SysTableLayout.SysTextBox();
            this.sysLabelRowCount = new GalneVan.Tools.SysButton.SysLabel();
            this.sysDataGridViewMails = new GalneVan.Tools.SysDataGridView.SysDataGridView();
            this.sysTableLayoutPanelMain.SuspendLayout();
            this.sysPanelHeader.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sysDataGridViewMails)).BeginInit();
            this.SuspendLayout();
            // 
            // sysTableLayoutPanelMain
            // 
            this.sysTableLayoutPanelMain.ColumnCount = 1;
            this.sysTableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.sysTableLayoutPanelMain.Controls.Add(this.sysPanelHeader, 0, 0);
            this.sysTableLayoutPanelMain.Controls.Add(this.sysDataGridViewMails, 0, 1);
            this.sysTableLayoutPanelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysTableLayoutPanelMain.Location = new System.Drawing.Point(0, 0);
            this.sysTableLayoutPanelMain.Margin = new System.Windows.Forms.Padding(0);
            this.sysTableLayoutPanelMain.Name = "sysTableLayoutPanelMain";
            this.sysTableLayoutPanelMain.RowCount = 2;
            this.sysTableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.sysTableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.sysTableLayoutPanelMain.Size = new System.Drawing.Size(644, 369);
            this.sysTableLayoutPanelMain.TabIndex = 0;
            // 
            // sysPanelHeader
            // 
            this.sysPanelHeader.BackgroundImage = global::RalneLio.Tools.OutlookComponent.Properties.Resources.background_image2;
            this.sysPanelHeader.Controls.Add(this.btnGo);
            this.sysPanelHeader.Controls.Add(this.txtSearch);
            this.sysPanelHeader.Controls.Add(this.sysLabelRowCount);
            this.sysPanelHeader.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysPanelHeader.DoubleBuffer = false;
            this.sysPanelHeader.IsCurledEdge = false;
            this.sysPanelHeader.Location = new System.Drawing.Point(0, 0);
            this.sysPanelHeader.Margin = new System.Windows.Forms.Padding(0);
            this.sysPanelHeader.Name = "sysPanelHeader";
            this.sysPanelHeader.PanelBorderColor = GalneVan.Tools.SysPanel.SysPanel.MyEnum.Default;
            this.sysPanelHeader.Size = new System.Drawing.Size(644, 29);
            this.sysPanelHeader.TabIndex = 0;
            // 
            // btnGo
            // 
            this.btnGo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnGo.BackColor = System.Drawing.Color.Transparent;
            this.btnGo.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnGo.FlatAppearance.BorderSize = 0;
            this.btnGo.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnGo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnGo.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnGo.ForeColor = System.Drawing.Color.Transparent;
            this.btnGo.Image = global::RalneLio.Tools.OutlookComponent.Properties.Resources.search;
            this.btnGo.Location = new System.Drawing.Point(618, 5);
            this.btnGo.Name = "btnGo";
            this.btnGo.Size = new System.Drawing.Size(23, 23);
            this.btnGo.TabIndex = 13;
            this.btnGo.UseVisualStyleBackColor = false;
            this.btnGo.Click += new System.EventHandler(this.btnGo_Click);
            // 
            // txtSearch
            // 
            this.txtSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtSearch.BackColor = System.Drawing.SystemColors.Control;
            this.txtSearch.Location = new System.Drawing.Point(443, 5);
            this.txtSearch.Name = "txtSearch";
            this.txtSearch.Size = new System.Drawing.Size(178, 20);
            this.txtSearch.TabIndex = 1;
            this.txtSearch.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtSearch_KeyPress);
            // 
            // sysLabelRowCount
            // 
            this.sysLabelRowCount.AutoSize = true;
            this.sysLabelRowCount.BackColor = System.Drawing.Color.Transparent;
            this.sysLabelRowCount.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sysLabelRowCount.Location = new System.Drawing.Point(6, 8);
            this.sysLabelRowCount.Name = "sysLabelRowCount";
            this.sysLabelRowCount.Size = new System.Drawing.Size(15, 13);
            this.sysLabelRowCount.TabIndex = 0;
            this.sysLabelRowCount.Text = "#";
            // 
            // sysDataGridViewMails
            // 
            this.sysDataGridViewMails.AllowUserToAddRows = false;
            this.sysDataGridViewMails.AllowUserToDeleteRows = false;
            this.sysDataGridViewMails.AllowUserToResizeRows = false;
            this.sysDataGridViewMails.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.sysDataGridViewMails.BackgroundColor = System.Drawing.Color.White;
            this.sysDataGridViewMails.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.AliceBlue;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.sysDataGridViewMails.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.sysDataGridViewMails.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.sysDataGridViewMails.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysDataGridViewMails.EnableHeadersVisualStyles = false;
            this.sysDataGridViewMails.GridColor = System.Drawing.Color.LightSkyBlue;
            this.sysDataGridViewMails.Location = new System.Drawing.Point(0, 29);
            this.sysDataGridViewMails.Margin = new System.Windows.Forms.Padding(0);
            this.sysDataGridViewMails.Name = "sysDataGridViewMails";
            this.sysDataGridViewMails.PagingSize = 0;
            this.sysDataGridViewMails.ReadOnly = true;
            this.sysDataGridViewMails.RowHeadersVisible = false;
            this.sysDataGridViewMails.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.sysDataGridViewMails.Size = new System.Drawing.Size(644, 340);
            this.sysDataGridViewMails.TabIndex = 1;
            this.sysDataGridViewMails.VirtualMode = true;
            this.sysDataGridViewMails.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.sysDataGridViewMails_ColumnHeaderMouseClick);
            // 
            // PageControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.sysTableLayoutPanelMain);
            this.Name = "PageControl";
            this.Size = new System.Drawing.Size(644, 369);
            this.sysTableLayoutPanelMain.ResumeLayout(false);
            this.sysPanelHeader.ResumeLayout(false);
            this.sysPanelHeader.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sysDataGridViewMails)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private GalneVan.Tools.SysTableLayout.SysTableLayoutPanel sysTableLayoutPanelMain;
        private GalneVan.Tools.SysPanel.SysPanel sysPanelHeader;
        private GalneVan.Tools.SysButton.SysLabel sysLabelRowCount;
        private GalneVan.Tools.SysTableLayout.SysTextBox txtSearch;
        private System.Windows.Forms.Button btnGo;
        public SysDataGridView sysDataGridViewMails;

    }
}
