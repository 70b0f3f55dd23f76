using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MailExaminer.Classes;
using RalneLio.Tools.OutlookComponent;
using RalneLio.Tools.OutlookComponent.Properties;
using Xunit;

namespace OutlookComponent.Tests
{
    /// <summary>
    /// One test per job of the program, driven through its main window as a user would.
    /// </summary>
    public class JobTests : IClassFixture<MessageFolder>
    {
        /// <summary>
        /// xUnit creates this fixture once and shares it with every test in this class.
        /// </summary>
        private readonly MessageFolder m_Folder;

        public JobTests(MessageFolder p_Folder)
        {
            m_Folder = p_Folder;
        }

        [Fact]
        public void StartShowsTheSplashThenTheMainWindowTitledFromAppConfig()
        {
            // The folders are removed first so the last assertion proves that starting the program
            // creates them again.
            string[] l_Folders = { Path.Combine(Application.StartupPath, "Preview"), Path.Combine(Application.StartupPath, "Attachments"), UserInput.TempMailPath };
            foreach (string l_Folder in l_Folders.Where(Directory.Exists))
                Directory.Delete(l_Folder, true);
            string[] l_Controls = null;
            // The splash closes itself; the main window is looked at, then closed so that Main returns.
            Action<Form> l_Answer = p_Form =>
            {
                if (!(p_Form is OutlookStyleUIView))
                    return;
                l_Controls = TestKit.All(p_Form).Select(p_Control => p_Control.GetType().Name).ToArray();
                MainWindow.CloseWithoutQuestion((OutlookStyleUIView)p_Form);
            };
            // The same answer serves both forms: it ignores the splash and closes the main window.
            Dialogs l_Dialogs = new Dialogs(l_Answer, l_Answer);
            using (l_Dialogs)
                typeof(OutlookStyleUIView).Assembly.EntryPoint.Invoke(null, null);

            Assert.Equal(new[] { "Splash", "OutlookStyleUIView" }, l_Dialogs.Seen.Select(p_Seen => p_Seen.Type));
            // For example, a caption "Viewer" and a Version "2.1" give "Viewer 2.1 (Demo
            // Version)".
            Assert.Equal(TestKit.Caption + " " + TestKit.Setting("Version") + " (Demo Version)", l_Dialogs.Seen[1].Title);
            // Only these names must be present; the window may hold other controls as well.
            Assert.Subset(l_Controls.ToHashSet(), new[] { "FolderView", "SysMenuStrip", "PrinoVexToolStrip", "SysMailPreviewTabControl", "SysLabel" }.ToHashSet());
            Assert.All(l_Folders, p_Folder => Assert.True(Directory.Exists(p_Folder), p_Folder));
        }

        [Fact]
        public void SelectingAFolderListsItsMessagesAndAnEmptyFolderNone()
        {
            using (MainWindow l_Main = new MainWindow())
            {
                l_Main.List(m_Folder.Path);
                // The fixture folder holds three messages, and the label text is compared exactly.
                Assert.Equal("TOTAL COUNT(3)", l_Main.Count);
                // A row shows the clip only when its image has the size of the attachment
                // resource; a null image gives false.
                Func<string, bool> l_ShowsClip = p_Subject => (l_Main.Row(p_Subject).Cells["Image"].Value as Image)?.Size == Resources.Attachment.Size;
                Assert.True(l_ShowsClip("Quarterly report"));
                Assert.False(l_ShowsClip("Lunch at 50% off"));
                DataGridViewRow l_Row = l_Main.Row("Quarterly report");
                // Sent Date is compared in local time, as the grid shows it.
                Assert.Equal(new[] { "Ann Sender", "Bob Builder", Convert.ToString(MessageFolder.Sent.ToLocalTime()), "14" },
                    new[] { "From", "To", "Sent Date", "Size(KB)" }.Select(p_Column => Convert.ToString(l_Row.Cells[p_Column].Value)));
                Assert.Equal("Mime Person", l_Main.Row("Plain MIME note").Cells["From"].Value);

                // A listing that ends with rows but none selected still enables the folder tree.
                Control l_Tree = (Control)TestKit.Field(l_Main.View, "folderView1");
                l_Main.Grid.ClearSelection();
                l_Tree.Enabled = false;
                // Calls the completion handler directly with no error, no result and no
                // cancellation, as a finished scan would.
                TestKit.Call(l_Main.View, "ScanFileBakGrndWorkr_RunWorkerCompleted", null, new RunWorkerCompletedEventArgs(null, null, false));
                Assert.True(l_Tree.Enabled);

                l_Main.List(m_Folder.EmptyPath);
                Assert.Equal("TOTAL COUNT(0)", l_Main.Count);
                Assert.Equal(0, l_Main.Grid.RowCount);
            }
        }

        [Fact]
        public void AClickedRowIsPreviewedWithItsAttachments()
        {
            using (MainWindow l_Main = new MainWindow())
            {
                l_Main.List(m_Folder.Path);
                // Right after listing, the preview shows the first row in grid order.
                Assert.Equal(l_Main.Column("Subject")[0], l_Main.Shown("m_txtSubject"));

                // The row index is looked up by subject because the listing order is not assumed.
                TestKit.Call(l_Main.Grid, "OnCellClick", new DataGridViewCellEventArgs(2, l_Main.Row("Quarterly report").Index));
                // The display name may come back with or without quotes.
                Assert.Matches("^\"?Ann Sender\"? <ann@example.com>$", l_Main.Shown("m_txtFrom"));
                Assert.Equal(new[] { "Bob Builder", "Cy Copy", "Quarterly report", Convert.ToString(MessageFolder.Sent.ToLocalTime()), "Numbers inside." },
                    new[] { "m_txtTo", "m_txtCC", "m_txtSubject", "m_txtSent", "m_txtBody" }.Select(p_Name => l_Main.Shown(p_Name).Trim()));
                Assert.False(TestKit.Find<Control>(l_Main.Preview, "m_txtBCC").Visible);

                ListBox l_Attachments = TestKit.Find<ListBox>(l_Main.Preview, "m_lstAttachments");
                Assert.Equal(new object[] { "notes.txt" }, l_Attachments.Items.Cast<object>());
                l_Attachments.SelectedIndex = 0;
                Assert.Equal("attached text", l_Main.Shown("m_txtAttachment"));

                // Asked for the first row while rows exist but none is selected, the preview clears.
                l_Main.Grid.ClearSelection();
                TestKit.Call(l_Main.View, "m_objPageCtrl_showFirstRowData");
                Assert.Equal("", l_Main.Shown("m_txtSubject"));
            }
        }

        [Fact]
        public void EnterInTheSearchBoxFiltersTheTextColumnsAndEmptyTextRestoresAll()
        {
            using (MainWindow l_Main = new MainWindow())
            {
                l_Main.List(m_Folder.Path);
                TextBox l_Box = TestKit.Find<TextBox>(l_Main.Page, "txtSearch");
                Action<string> l_Search = p_Text =>
                {
                    l_Box.Text = p_Text;
                    // The search runs on KeyPress, so setting Text alone is not enough; '\r' is
                    // the Enter key.
                    TestKit.Call(l_Box, "OnKeyPress", new KeyPressEventArgs('\r'));
                };

                // The lower-case text matches "Bob Builder", so the filter ignores case; two of
                // the three messages name him.
                l_Search("bob builder");
                // The rows are sorted here because the filter's row order is not asserted.
                Assert.Equal(new[] { "Plain MIME note", "Quarterly report" }, l_Main.Column("Subject").OrderBy(p_Subject => p_Subject));
                Assert.Equal("TOTAL COUNT(2)", l_Main.Count);
                // Empty text brings back all three rows and the full count.
                l_Search("");
                Assert.Equal(3, l_Main.Grid.RowCount);
                Assert.Equal("TOTAL COUNT(3)", l_Main.Count);
            }
        }

        [Fact]
        public void AColumnHeaderClickSortsByThatColumnAndASecondReverses()
        {
            using (MainWindow l_Main = new MainWindow())
            {
                l_Main.List(m_Folder.Path);
                Action l_ClickSubject = () => TestKit.Call(l_Main.Grid, "OnColumnHeaderMouseClick",
                    new DataGridViewCellMouseEventArgs(l_Main.Grid.Columns["Subject"].Index, -1, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)));

                l_ClickSubject();
                // The first click sorts ascending and the second descending.
                Assert.Equal(new[] { "Lunch at 50% off", "Plain MIME note", "Quarterly report" }, l_Main.Column("Subject"));
                l_ClickSubject();
                Assert.Equal(new[] { "Quarterly report", "Plain MIME note", "Lunch at 50% off" }, l_Main.Column("Subject"));
            }
        }

        [Fact]
        public void SwitchViewSetsTheOrientationWithTheSplitterInTheMiddle()
        {
            using (MainWindow l_Main = new MainWindow())
            {
                SplitContainer l_Split = (SplitContainer)TestKit.Field(l_Main.View, "nonFlickerSplitContainer");
                l_Main.Click("verticalToolStripMenuItem");
                Assert.Equal(Orientation.Vertical, l_Split.Orientation);
                // These are integer halves: a width of 645 pixels expects 322.
                Assert.Equal(l_Split.Width / 2, l_Split.SplitterDistance);
                l_Main.Click("horizontalToolStripMenuItem");
                Assert.Equal(Orientation.Horizontal, l_Split.Orientation);
                Assert.Equal(l_Split.Height / 2, l_Split.SplitterDistance);
            }
        }

        [Fact]
        public void AboutShowsCompanyProductVersionAndWebsite()
        {
            using (MainWindow l_Main = new MainWindow())
            using (Dialogs l_Dialogs = new Dialogs(Dialogs.Click("OK")))
            {
                l_Main.Click("aboutUsToolStripMenuItem");
                Assert.Equal("About " + TestKit.Setting("Product"), l_Dialogs.Seen.Single().Title);
                // The text comes back split into lines with empty ones dropped, and the OK button
                // caption ends the list.
                Assert.Equal(new[] { TestKit.Setting("Product"), "Version 1.0.0.0", TestKit.Setting("Company"), TestKit.Setting("ProductWebsite"), "OK" },
                    l_Dialogs.Seen.Single().Text.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries));
            }
        }

        [Fact]
        public void HelpContentsOpensHelpPdfInTheHelpViewer()
        {
            // The temp file records what the help viewer was asked to open, and the script beside
            // it acts as the viewer.
            string l_Record = Path.GetTempFileName();
            string l_Viewer = l_Record + ".sh";
            string l_OldViewer = Environment.GetEnvironmentVariable("MONO_HELP_VIEWER");
            try
            {
                // The script writes its arguments into the record file, so this test needs sh and
                // chmod.
                File.WriteAllText(l_Viewer, "#!/bin/sh\necho \"$@\" > '" + l_Record + "'\n");
                Process.Start("chmod", "+x " + l_Viewer).WaitForExit();
                Environment.SetEnvironmentVariable("MONO_HELP_VIEWER", l_Viewer);
                using (MainWindow l_Main = new MainWindow())
                using (Dialogs l_Dialogs = new Dialogs())
                {
                    l_Main.Click("helpContentsToolStripMenuItem");
                    // The viewer runs in a separate process, so the file is polled until it has
                    // content.
                    Assert.True(TestKit.Pump(() => File.ReadAllText(l_Record) != ""), "the viewer was not started");
                    // Opening help must show no dialog.
                    Assert.Empty(l_Dialogs.Seen);
                }
                string l_Asked = File.ReadAllText(l_Record).Trim();
                // The viewer gets a bare file name, which is resolved against the current folder.
                Assert.Equal("Help.pdf", l_Asked);
                // The runner's current folder is the test output, where Help.pdf comes with the exe.
                Assert.StartsWith("%PDF", File.ReadAllText(l_Asked));
            }
            finally
            {
                // The variable is restored even on failure, so later tests see the runner's own
                // setting.
                Environment.SetEnvironmentVariable("MONO_HELP_VIEWER", l_OldViewer);
                File.Delete(l_Record);
                File.Delete(l_Viewer);
            }
        }

        [Fact]
        public void UpgradeToProOpensTheProductPageInTheBrowser()
        {
            string l_Log = Path.GetTempFileName();
            string l_OldLog = Environment.GetEnvironmentVariable("IEXPLORE_LOG");
            try
            {
                // The started browser is expected to write the address it was given into this
                // file.
                Environment.SetEnvironmentVariable("IEXPLORE_LOG", l_Log);
                using (MainWindow l_Main = new MainWindow())
                {
                    l_Main.Click("toolStripButtonUpgradeToPro");
                    Assert.True(TestKit.Pump(() => File.ReadAllText(l_Log) != ""), "the browser was not started");
                    // The button's Tag carries the address that must be opened.
                    Assert.Equal(((ToolStripItem)TestKit.Field(l_Main.View, "toolStripButtonUpgradeToPro")).Tag, File.ReadAllText(l_Log).Trim());
                }
            }
            finally
            {
                Environment.SetEnvironmentVariable("IEXPLORE_LOG", l_OldLog);
                File.Delete(l_Log);
            }
        }

        [Fact]
        public void AnsweringNoToTheExitQuestionKeepsTheWindow()
        {
            using (MainWindow l_Main = new MainWindow())
            using (Dialogs l_Dialogs = new Dialogs(Dialogs.Click("No"), Dialogs.Click("No")))
            {
                l_Main.Click("exitToolStripMenuItem");
                l_Main.View.Close();
                Assert.Equal(new[] { ("MessageBoxForm", TestKit.Caption, "Do you want to exit?"), ("MessageBoxForm", TestKit.Caption, "Do you want to exit?") }, l_Dialogs.Seen);
                Assert.True(l_Main.View.Visible);
                // Refusing to exit must leave the working folders in place.
                Assert.All(new[] { MessageClassLic.str_AttachmentSavePath, MessageClassLic.str_AppFilePreviewPath, UserInput.TempMailPath },
                    p_Folder => Assert.True(Directory.Exists(p_Folder), p_Folder));
            }
        }

        [Fact]
        public void ExportOptionsFollowTheChosenFormatCheckTheDestinationAndCancel()
        {
            string[] l_Choices = null;
            bool l_OpenAfterExport = false;
            Action<Form> l_Options = p_Form =>
            {
                ExportOptionView l_View = (ExportOptionView)p_Form;
                // The state is the export type plus whether the naming group is enabled, for
                // example "PST False".
                Func<string> l_State = () => l_View.ExpType + " " + TestKit.Find<Control>(l_View, "sysGrpBox_NamConv").Enabled;
                // The first state is taken before any radio button is clicked, then one state
                // follows per radio button in order.
                l_Choices = new[] { l_State() }.Concat(new[] { "sysRadioBtn_MSG", "sysRadioBtn_EML", "sysRadioBtnPDF", "sysRadioBtn_PST" }.Select(p_Radio =>
                {
                    TestKit.Find<RadioButton>(l_View, p_Radio).Checked = true;
                    return l_State();
                })).ToArray();
                // With no destination, Export shows a message, answered OK, and keeps the form
                // open.
                Dialogs.Click("Export")(l_View);
                l_OpenAfterExport = l_View.Visible;
                // Cancel then closes the form, so no export runs.
                Dialogs.Click("Cancel")(l_View);
            };
            // IsDemoVersion is static and shared by all tests, so it is reset in finally.
            Common.IsDemoVersion = false;
            try
            {
                using (MainWindow l_Main = new MainWindow())
                using (Dialogs l_Dialogs = new Dialogs(l_Options, Dialogs.Click("OK")))
                {
                    l_Main.Click("exportToolStripMenuItem");
                    Assert.Equal(new[] { "ExportOptionView", "MessageBoxForm" }, l_Dialogs.Seen.Select(p_Seen => p_Seen.Type));
                    Assert.Equal("Please select an existing destination.", l_Dialogs.Seen[1].Text);
                }
            }
            finally
            {
                Common.IsDemoVersion = true;
            }
            // PST starts and ends with the naming group disabled, while MSG, EML and PDF enable
            // it.
            Assert.Equal(new[] { "PST False", "MSG True", "EML True", "PDF True", "PST False" }, l_Choices);
            Assert.True(l_OpenAfterExport);

            // A destination typed into the box, not browsed for, is taken by Export.
            using (ExportOptionView l_View = new ExportOptionView())
            {
                l_View.Show();
                TestKit.Find<RadioButton>(l_View, "sysRadioBtn_EML").Checked = true;
                TestKit.Find<TextBox>(l_View, "sysTextBox_DestPath").Text = m_Folder.Path;
                using (Dialogs l_Dialogs = new Dialogs(Dialogs.Click("OK")))
                {
                    // Export with a typed path shows no message and hides the form.
                    Dialogs.Click("Export")(l_View);
                    Assert.Empty(l_Dialogs.Seen);
                }
                Assert.Equal(m_Folder.Path, l_View.DestPath);
                Assert.False(l_View.Visible);
                Assert.False(l_View.ExportCanceled);
            }
        }

        [Fact]
        public void AddFileScansTheFileOnceAndRefusesItAgain()
        {
            Action<Form> l_AddFile = p_Form =>
            {
                TestKit.Find<TextBox>(p_Form, "sysTextBox_FilePath").Text = m_Folder.File("a.msg");
                Dialogs.Click("OK")(p_Form);
            };
            using (MainWindow l_Main = new MainWindow())
            using (Dialogs l_Dialogs = new Dialogs(l_AddFile, Dialogs.Click("OK"), l_AddFile, Dialogs.Click("OK")).HoldLogUntilProgress())
            {
                l_Main.Click("addFileToolStripMenuItem");
                l_Main.Click("addFileToolStripMenuItem");
                Assert.Equal(new[] { "AddFileView", "ScanProgressView", "MessageBoxForm", "AddFileView", "MessageBoxForm" }, l_Dialogs.Seen.Select(p_Seen => p_Seen.Type));
                // The progress dialog's text names the scanned file.
                Assert.Contains(m_Folder.File("a.msg"), l_Dialogs.Seen[1].Text);
                // Adding the same path a second time is refused with a message, and no second scan
                // runs.
                Assert.Equal(new[] { "Scanning of the file is complete.", "This file has already been added." }, new[] { l_Dialogs.Seen[2].Text, l_Dialogs.Seen[4].Text });
            }
        }

        [Fact]
        public void ExportIsRefusedInTheDemoAndBehindItRunsWithProgress()
        {
            using (MainWindow l_Main = new MainWindow())
            {
                using (Dialogs l_Dialogs = new Dialogs(Dialogs.Click("OK")))
                {
                    l_Main.Click("exportToolStripMenuItem");
                    // With the demo flag on, export stops at this message before any options form
                    // appears.
                    Assert.Equal(("MessageBoxForm", TestKit.Caption, "Export is not available in the demo version. Please activate the product to export items."), l_Dialogs.Seen.Single());
                }

                string l_Destination = null;
                Action<Form> l_Options = p_Form =>
                {
                    TestKit.Find<RadioButton>(p_Form, "sysRadioBtn_EML").Checked = true;
                    Dialogs.Click("Browse")(p_Form);
                    l_Destination = TestKit.Find<TextBox>(p_Form, "sysTextBox_DestPath").Text;
                    Dialogs.Click("Export")(p_Form);
                };
                Common.IsDemoVersion = false;
                try
                {
                    Action<Form> l_BrowseHome = p_Form =>
                    {
                        TreeView l_Tree = TestKit.All(p_Form).OfType<TreeView>().Single();
                        // Picks the "Personal" node under the folder browser's first root as the
                        // destination.
                        l_Tree.SelectedNode = l_Tree.Nodes[0].Nodes.Cast<TreeNode>().Single(p_Node => p_Node.Text == "Personal");
                        Dialogs.Click("OK")(p_Form);
                    };
                    using (Dialogs l_Dialogs = new Dialogs(l_Options, l_BrowseHome, Dialogs.Click("OK")).HoldLogUntilProgress())
                    {
                        l_Main.Click("exportToolStripMenuItem");
                        Assert.Equal(new[] { "ExportOptionView", "DialogForm", "ExportProgressView", "MessageBoxForm" }, l_Dialogs.Seen.Select(p_Seen => p_Seen.Type));
                        Assert.Equal("Export is complete.", l_Dialogs.Seen[3].Text);
                    }
                }
                finally
                {
                    Common.IsDemoVersion = true;
                }
                // The chosen destination folder must exist after the export.
                Assert.True(Directory.Exists(l_Destination), l_Destination);
            }
        }

        [Fact]
        public void ActivateRefusesTheKeyAndTheProgramStaysADemo()
        {
            string l_Answer = null;
            Action<Form> l_Activate = p_Form =>
            {
                // This key must be refused; the message label is read before Cancel closes the
                // form.
                TestKit.Find<TextBox>(p_Form, "textBox_Key").Text = "ABCD-1234";
                Dialogs.Click("Activate")(p_Form);
                l_Answer = TestKit.Find<Label>(p_Form, "label_Message").Text;
                Dialogs.Click("Cancel")(p_Form);
            };
            using (MainWindow l_Main = new MainWindow())
            using (Dialogs l_Dialogs = new Dialogs(l_Activate))
            {
                l_Main.Click("activateToolStripMenuItem");
                Assert.Equal("SysActivation", l_Dialogs.Seen.Single().Type);
            }
            Assert.Contains("not valid", l_Answer);
            // A refused key leaves the static demo flag set.
            Assert.True(Common.IsDemoVersion);
        }
    }
}
