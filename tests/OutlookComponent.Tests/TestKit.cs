using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using GalneVan.Tools.SysDataGridView;
using GalneVan.Widgets.SysMessagingPreviewList.TabControls;
using LogicNP.FolderViewControl;
using MsgKit;
using RalneLio.Tools.OutlookComponent;
using RalneLio.Tools.OutlookComponent.View;
using Xunit;

// The job tests drive forms on the test thread, so test classes run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace OutlookComponent.Tests
{
    /// <summary>
    /// Settings, message pumping and reflection shared by the job and rule tests.
    /// </summary>
    internal static class TestKit
    {
        private const BindingFlags ANY = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>
        /// The program's App.config, which the test project uses as its own config file.
        /// </summary>
        internal static string Setting(string p_Key) { return ConfigurationManager.AppSettings[p_Key]; }

        /// <summary>
        /// Caption of the program's message boxes: "Company Product".
        /// </summary>
        internal static string Caption { get { return Setting("Company") + " " + Setting("Product"); } }

        /// <summary>
        /// The program's error log, %APPDATA%\BRASATRO\ErrorLog.txt.
        /// </summary>
        internal static string ReadLog()
        {
            string l_Path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "BRASATRO", "ErrorLog.txt");
            return File.Exists(l_Path) ? File.ReadAllText(l_Path) : "";
        }

        /// <summary>
        /// Pumps this thread's messages until p_Done holds; false after p_Seconds.
        /// </summary>
        internal static bool Pump(Func<bool> p_Done, int p_Seconds = 20)
        {
            DateTime l_End = DateTime.Now.AddSeconds(p_Seconds);
            while (!p_Done())
            {
                if (DateTime.Now > l_End)
                    return false;
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return true;
        }

        internal static IEnumerable<Control> All(Control p_Parent)
        {
            foreach (Control l_Child in p_Parent.Controls)
            {
                yield return l_Child;
                foreach (Control l_Grandchild in All(l_Child))
                    yield return l_Grandchild;
            }
        }

        internal static T Find<T>(Control p_Parent, string p_Name) where T : Control
        {
            return (T)p_Parent.Controls.Find(p_Name, true).Single();
        }

        /// <summary>
        /// A private field of p_Obj, looked up through its base types.
        /// </summary>
        internal static object Field(object p_Obj, string p_Name)
        {
            Type l_Type = p_Obj.GetType();
            while (l_Type.GetField(p_Name, ANY) == null)
                l_Type = l_Type.BaseType;
            return l_Type.GetField(p_Name, ANY).GetValue(p_Obj);
        }

        /// <summary>
        /// Calls a private handler or protected On... method of p_Obj.
        /// </summary>
        internal static void Call(object p_Obj, string p_Method, params object[] p_Args)
        {
            p_Obj.GetType().GetMethod(p_Method, ANY).Invoke(p_Obj, p_Args);
        }
    }

    /// <summary>
    /// Answers the modal dialogs a click opens. A Windows Forms timer, started before the click,
    /// notes each newly shown form in Seen (type, title, and a message box's message or else the
    /// texts of the form's controls) and hands it to the next answer. Progress views close
    /// themselves and take no answer. A dialog still open after 20 s is closed, so a broken job
    /// fails instead of hanging.
    /// </summary>
    internal sealed class Dialogs : IDisposable
    {
        internal readonly List<(string Type, string Title, string Text)> Seen = new List<(string, string, string)>();
        private readonly Queue<Action<Form>> m_Answers;
        private readonly Dictionary<Form, DateTime> m_Open = new Dictionary<Form, DateTime>();
        private readonly System.Windows.Forms.Timer m_Timer = new System.Windows.Forms.Timer();
        private object m_HeldLog;

        internal Dialogs(params Action<Form>[] p_Answers)
        {
            m_Answers = new Queue<Action<Form>>(p_Answers);
            foreach (Form l_Form in Application.OpenForms)
                m_Open[l_Form] = DateTime.MaxValue;
            m_Timer.Interval = 50;
            m_Timer.Tick += Tick;
            m_Timer.Start();
        }

        /// <summary>
        /// Holds the error log's lock until a progress view is seen: background work that logs
        /// (a scan or export finding no plug-in) then waits, so its progress view stays up long
        /// enough to be seen.
        /// </summary>
        internal Dialogs HoldLogUntilProgress()
        {
            m_HeldLog = typeof(Logger.ExceptionLogger).GetField("m_objLock", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            Monitor.Enter(m_HeldLog);
            return this;
        }

        /// <summary>
        /// An answer that clicks the button whose text, without '&amp;', is p_Text.
        /// </summary>
        internal static Action<Form> Click(string p_Text)
        {
            return p_Form => Button(p_Form, p_Text).PerformClick();
        }

        internal static Button Button(Form p_Form, string p_Text)
        {
            return TestKit.All(p_Form).OfType<Button>().FirstOrDefault(p_Button => p_Button.Text.Replace("&", "") == p_Text);
        }

        private void Tick(object sender, EventArgs e)
        {
            foreach (Form l_Form in Application.OpenForms.Cast<Form>().ToList())
            {
                DateTime l_Since;
                if (m_Open.TryGetValue(l_Form, out l_Since))
                {
                    if (DateTime.Now - l_Since > TimeSpan.FromSeconds(20))
                    {
                        Seen.Add(("timeout", l_Form.Text, ""));
                        m_Open[l_Form] = DateTime.MaxValue;
                        Escape(l_Form);
                    }
                    continue;
                }
                if (!l_Form.Visible)
                    continue;
                m_Open[l_Form] = DateTime.Now;
                FieldInfo l_Message = l_Form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                Seen.Add((l_Form.GetType().Name, l_Form.Text, l_Message != null ? (string)l_Message.GetValue(l_Form)
                    : string.Join("\n", TestKit.All(l_Form).Select(p_Control => p_Control.Text).Where(p_Text => p_Text != ""))));
                if (l_Form.GetType().Name.EndsWith("ProgressView"))
                {
                    ReleaseLog();
                    continue;
                }
                if (m_Answers.Count == 0)
                    continue;
                Action<Form> l_Answer = m_Answers.Dequeue();
                // Answered from the message loop, not inside this tick, so that a dialog the
                // answer opens is answered too.
                l_Form.BeginInvoke((MethodInvoker)delegate
                {
                    try { l_Answer(l_Form); }
                    catch (Exception ex) { Seen.Add(("error", l_Form.Text, ex.ToString())); Escape(l_Form); }
                });
            }
        }

        private static void Escape(Form p_Form)
        {
            Button l_Button = new[] { "No", "Cancel", "OK" }.Select(p_Text => Button(p_Form, p_Text)).FirstOrDefault(p_Found => p_Found != null);
            if (l_Button != null)
                l_Button.PerformClick();
            if (p_Form.Visible)
                p_Form.Close();
        }

        private void ReleaseLog()
        {
            if (m_HeldLog != null)
                Monitor.Exit(m_HeldLog);
            m_HeldLog = null;
        }

        public void Dispose()
        {
            m_Timer.Dispose();
            ReleaseLog();
        }
    }

    /// <summary>
    /// The main window, built and shown as Program.Main does after the splash, on a Windows
    /// Forms synchronization context so that its background workers report back to this thread.
    /// </summary>
    internal sealed class MainWindow : IDisposable
    {
        internal readonly OutlookStyleUIView View;
        private readonly SynchronizationContext m_OldContext = SynchronizationContext.Current;

        internal MainWindow()
        {
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            View = new OutlookStyleUIView();
            View.Show();
            TestKit.Pump(() => View.Visible);
        }

        internal PageControl Page { get { return (PageControl)TestKit.Field(View, "m_objPageCtrl"); } }
        internal SysDataGridView Grid { get { return Page.sysDataGridViewMails; } }
        internal string Count { get { return TestKit.Find<Control>(Page, "sysLabelRowCount").Text; } }
        internal SysMailPreviewTabControl Preview { get { return (SysMailPreviewTabControl)TestKit.Field(View, "sysMailPreObj"); } }

        internal string Shown(string p_Name) { return TestKit.Find<Control>(Preview, p_Name).Text; }

        internal string[] Column(string p_Name)
        {
            return Grid.Rows.Cast<DataGridViewRow>().Select(p_Row => Convert.ToString(p_Row.Cells[p_Name].Value)).ToArray();
        }

        internal DataGridViewRow Row(string p_Subject)
        {
            return Grid.Rows.Cast<DataGridViewRow>().Single(p_Row => (string)p_Row.Cells["Subject"].Value == p_Subject);
        }

        /// <summary>
        /// Clicks a menu item or toolbar button, named as in the designer.
        /// </summary>
        internal void Click(string p_Item)
        {
            ((ToolStripItem)TestKit.Field(View, p_Item)).PerformClick();
        }

        /// <summary>
        /// Selects p_Path in the folder tree, expanding the nodes above it, and waits until the
        /// listing has finished.
        /// </summary>
        internal void List(string p_Path)
        {
            FolderView l_FolderView = (FolderView)TestKit.Field(View, "folderView1");
            TreeView l_Tree = l_FolderView.Controls.OfType<TreeView>().Single();
            TreeNode l_Node = null;
            while (l_Node == null || l_Node.Name != p_Path)
            {
                l_Node?.Expand();
                l_Node = (l_Node == null ? l_Tree.Nodes : l_Node.Nodes).Cast<TreeNode>()
                    .Where(p_Node => p_Node.Name == p_Path || p_Path.StartsWith(p_Node.Name.TrimEnd('/') + "/"))
                    .OrderByDescending(p_Node => p_Node.Name.Length).First();
            }
            l_Tree.SelectedNode = l_Node;
            Assert.True(TestKit.Pump(() => l_FolderView.Enabled && !((BackgroundWorker)TestKit.Field(View, "ScanFileBakGrndWorkr")).IsBusy), "the listing did not finish");
        }

        /// <summary>
        /// Closes the window without the exit question, whose Yes ends the process.
        /// </summary>
        internal static void CloseWithoutQuestion(OutlookStyleUIView p_View)
        {
            MethodInfo l_Handler = typeof(OutlookStyleUIView).GetMethod("OutlookStyleUIView_FormClosing", BindingFlags.Instance | BindingFlags.NonPublic);
            p_View.FormClosing -= (FormClosingEventHandler)Delegate.CreateDelegate(typeof(FormClosingEventHandler), p_View, l_Handler);
            p_View.Close();
        }

        public void Dispose()
        {
            CloseWithoutQuestion(View);
            SynchronizationContext.SetSynchronizationContext(m_OldContext);
        }
    }

    /// <summary>
    /// A temp folder of messages: a.msg (with an attachment) and b.msg (no attachment, a sender
    /// without a name) made with MsgKit, mime.msg (MIME text with an attachment), bad.msg
    /// (unreadable), and an empty subfolder.
    /// </summary>
    public sealed class MessageFolder : IDisposable
    {
        internal static readonly DateTime Sent = new DateTime(2021, 3, 4, 5, 6, 7, DateTimeKind.Utc);
        internal readonly string Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "msgviewer-test-" + Guid.NewGuid());

        internal string File(string p_Name) { return System.IO.Path.Combine(Path, p_Name); }
        internal string EmptyPath { get { return File("empty"); } }

        public MessageFolder()
        {
            Directory.CreateDirectory(EmptyPath);
            using (Email l_Mail = new Email(new Sender("ann@example.com", "Ann Sender"), new Representing("ann@example.com", "Ann Sender"), "Quarterly report"))
            {
                l_Mail.Recipients.AddTo("bob@example.com", "Bob Builder");
                l_Mail.Recipients.AddCc("cy@example.com", "Cy Copy");
                l_Mail.Recipients.AddBcc("dee@example.com", "Dee Hidden");
                l_Mail.BodyText = "Numbers inside.";
                l_Mail.SentOn = Sent;
                l_Mail.Attachments.Add(new MemoryStream(Encoding.UTF8.GetBytes("attached text")), "notes.txt");
                l_Mail.Save(File("a.msg"));
            }
            using (Email l_Mail = new Email(new Sender("carl@example.com", ""), new Representing("carl@example.com", ""), "Lunch at 50% off"))
            {
                l_Mail.Recipients.AddTo("ann@example.com", "Ann Sender");
                l_Mail.BodyText = "See you.";
                l_Mail.SentOn = Sent;
                l_Mail.Save(File("b.msg"));
            }
            System.IO.File.WriteAllText(File("mime.msg"), string.Join("\r\n",
                "From: Mime Person <mime@example.com>", "To: Bob Builder <bob@example.com>, eve@example.com",
                "Cc: cy@example.com", "Subject: Plain MIME note", "Date: Thu, 04 Mar 2021 05:06:07 +0000",
                "MIME-Version: 1.0", "Content-Type: multipart/mixed; boundary=b1", "",
                "--b1", "Content-Type: text/plain", "", "Mime body.",
                "--b1", "Content-Type: application/octet-stream; name=data.bin", "Content-Disposition: attachment; filename=data.bin",
                "Content-Transfer-Encoding: base64", "", "AQID", "--b1--", ""));
            System.IO.File.WriteAllBytes(File("bad.msg"), Enumerable.Range(0, 3000).Select(p_Index => (byte)(p_Index * 7 % 256)).ToArray());
        }

        public void Dispose()
        {
            Directory.Delete(Path, true);
        }
    }
}
