/*
 * A WinForms window whose page handler rebuilds the grid for the pager's current page from row
 * numbers alone, with no data source behind it. The handler runs once from the constructor and
 * again on each OnPageChanged. Each run clears and refills the grid, colours the rows, gives the
 * pager this page's row count and the total, then logs the page to the console. Main prints the
 * licence check result and opens the window whatever that result is.
 */
using System;
using System.Windows.Forms;
using HxCommonLib.Ctrl;
using HxCommonLib.Log;

namespace HxCommonLib.Example
{
    /// <summary>
    /// 示例: made-up rows shown a page at a time above the pager.
    /// </summary>
    public class MainForm : Form
    {
        private const int nTotalCount = 123;
        private readonly DataGridView dgvData = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false, ReadOnly = true };
        private readonly HxControlGridViewPage gridViewPage = new HxControlGridViewPage { Dock = DockStyle.Bottom, PageSize = 20 };
        /// <summary>
        /// Lines sent to this log get a timestamp and the name in brackets, then go to the console
        /// container.
        /// </summary>
        private readonly ILog log = new LogFactory().GetLog("示例", new ConsoleContainer());

        public MainForm()
        {
            Text = "HxCommonLib 示例";
            Size = new System.Drawing.Size(700, 560);
            dgvData.Columns.Add("ID", "编号");
            dgvData.Columns.Add("Name", "名称");
            Controls.Add(dgvData);
            Controls.Add(gridViewPage);
            gridViewPage.OnPageChanged += gridViewPage_OnPageChanged;
            // DrawControl does not raise OnPageChanged, so the first page is filled by calling the
            // handler directly.
            gridViewPage_OnPageChanged(gridViewPage, EventArgs.Empty);
        }

        private void gridViewPage_OnPageChanged(object sender, EventArgs e)
        {
            dgvData.Rows.Clear();
            // With PageSize 20, page 1 starts at 1 and page 7 starts at (7 - 1) * 20 + 1 = 121.
            int nFirst = (gridViewPage.PageIndex - 1) * gridViewPage.PageSize + 1;
            // The total cap ends the last page early: page 7 holds only rows 121 to 123.
            for (int i = nFirst; i < nFirst + gridViewPage.PageSize && i <= nTotalCount; i++)
                dgvData.Rows.Add(i, "记录" + i);
            HxControlGridViewPage.DataGridViewRowColor(dgvData);
            gridViewPage.CurRecordCount = dgvData.Rows.Count;
            // A total of 123 at 20 per page gives 7 pages, because the page count rounds up.
            gridViewPage.DrawControl(nTotalCount);
            log.Print("第" + gridViewPage.PageIndex + "页, " + dgvData.Rows.Count + "条");
        }

        [STAThread]
        static void Main()
        {
            // LicenseAuthentication also adds one to the stored run count, as RegistHelperTests
            // shows.
            Console.WriteLine("LicenseAuthentication: " + RegistHelper.LicenseAuthentication());
            Application.Run(new MainForm());
        }
    }
}
