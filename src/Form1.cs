/*
 * Loads the saved rows into the grid when the window loads, then starts a volume-change watcher
 * whose callback is StartCopy; the watcher is stopped when the window closes. StartCopy runs every
 * enabled row on a worker task, and an interlocked flag lets only one pass run at a time. Rows
 * report through CopyfileEvent, which is passed back to the UI thread to either append log text or
 * move the progress bar. The cancel button sets a static flag shared by all rows, and each new
 * pass clears it.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace PhotoCopyTool
{
    /// <summary>
    /// 主窗口: 设置表格, 开始/取消/保存, 开机启动, 日志和进度; 插入存储卡时自动拷贝。
    /// </summary>
    public partial class Form1 : Form, IMessageFilter
    {
        /// <summary>
        /// 开机自动运行时不显示窗口
        /// </summary>
        public bool isAutoRun;

        /// <summary>
        /// Created in Load with StartCopy as its callback, so it is null until Load runs; that is
        /// why FormClosed uses ?.
        /// </summary>
        private WMIReceiveEvent receiveEvent;
        /// <summary>
        /// 0 while idle and 1 while a pass runs; it is an int so that Interlocked can test and set
        /// it in one step.
        /// </summary>
        private int isRunning;

        public Form1()
        {
            InitializeComponent();
            // The filter is added here and removed in FormClosed, so PreFilterMessage sees
            // messages from construction until the window closes.
            Application.AddMessageFilter(this);
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            XmlData.LoadXml();
            bindingSource1.DataSource = XmlData.PhotoCopyList;
            checkBoxAutoRun.Checked = RegAutoRun.State;

            receiveEvent = new WMIReceiveEvent(StartCopy);
            receiveEvent.Start();
        }

        private void Form1_Shown(object sender, EventArgs e)
        {
            if (isAutoRun)
            {
                Hide();
            }
        }

        private void Form1_FormClosed(object sender, FormClosedEventArgs e)
        {
            receiveEvent?.Stop();
            Application.RemoveMessageFilter(this);
        }

        /// <summary>
        /// 再次启动程序时发来 0x80F0, 关闭本窗口
        /// </summary>
        public bool PreFilterMessage(ref Message m)
        {
            if (m.Msg == 0x80F0)
            {
                Close();
                return true;
            }
            return false;
        }

        private void buttonStart_Click(object sender, EventArgs e)
        {
            StartCopy();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            PhotoCopy.IsCancel = true;
        }

        private void buttonSave_Click(object sender, EventArgs e)
        {
            XmlData.SaveXml();
        }

        private void checkBoxAutoRun_Click(object sender, EventArgs e)
        {
            RegAutoRun.State = checkBoxAutoRun.Checked;
        }

        /// <summary>
        /// 后台执行所有启用的设置, 运行中再次开始将被忽略
        /// </summary>
        private void StartCopy()
        {
            // The first call swaps 0 for 1, gets 0 back and goes on; a device event or click
            // during that pass gets 1 back and returns at once.
            if (Interlocked.CompareExchange(ref isRunning, 1, 0) != 0)
            {
                return;
            }
            Task.Run(() =>
            {
                try
                {
                    PhotoCopy.IsCancel = false;
                    // ToArray takes a snapshot, so grid edits made during the pass do not change
                    // the list being looped over.
                    foreach (var item in XmlData.PhotoCopyList.Where(p => p.Enable).ToArray())
                    {
                        // The handler is attached before Run so that the row's messages and
                        // progress reach the window.
                        item.CopyfileEvent += Item_CopyfileEvent;
                        item.Run();
                    }
                }
                finally
                {
                    // Reset in finally, so a row that throws still frees the flag for the next
                    // start.
                    isRunning = 0;
                }
            });
        }

        private void Item_CopyfileEvent(PhotoCopy.CopyfileEventArgs e)
        {
            // The event is raised on the worker task; BeginInvoke queues the update on the UI
            // thread without blocking the copy.
            BeginInvoke(new Action(() =>
            {
                if (e.Msg != null)
                {
                    textBoxLog.AppendText(e.Msg + Environment.NewLine);
                }
                else
                {
                    // A null Msg marks a progress report. Maximum is set before Value so that
                    // Value stays in range; for example, 1 of 2 gives Maximum 2 and Value 1.
                    progressBar1.Maximum = e.Count;
                    progressBar1.Value = e.Current;
                }
            }));
        }
    }
}
