/*
 * A paging bar keeps the page number, page size, total record count and the number of rows on the
 * current page, and shows them in a summary label. Each navigation button first changes PageIndex
 * and then calls DrawControl(true), which writes the text, raises OnPageChanged and sets which
 * buttons are enabled. A host passes in the total count through DrawControl(int), which redraws
 * without raising the event. Two static helpers give DataGridView rows alternating background
 * colours.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace HxCommonLib.Ctrl
{
    public partial class HxControlGridViewPage: UserControl
    {
        private int pageIndex = 1;

        public virtual int PageIndex
        {
            get { return pageIndex; }
            set { pageIndex = value; }
        }

        private int pageSize = 50;

        public virtual  int PageSize
        {
            get { return pageSize; }
            set { pageSize = value; }
        }


        private int recordCount;

        public virtual  int RecordCount
        {
            get { return recordCount; }
            set { recordCount = value; }
        }


        private int curRecordCount;

        public virtual  int CurRecordCount
        {
            get { return curRecordCount; }
            set { curRecordCount = value; }
        }

        private int pageCount;

        /// <summary>
        /// The getter recalculates the count on every read. When PageSize is zero it returns the
        /// last cached value instead, which starts at 0.
        /// </summary>
        public int PageCount
        {
            get
            {
                if (pageSize != 0)
                {

                    pageCount = GetPageCount();
                }
                return pageCount;

            }


        }

        /// <summary>
        /// Rounds up, so a partial last page counts as a page: 2500 records at 50 per page gives
        /// 50, 2501 gives 51, and 0 records gives 0.
        /// </summary>
        private int GetPageCount()
        {
            int nCount = 0;
            try
            {
                if (PageSize == 0) return 0;

                if (RecordCount % PageSize == 0)
                {
                    nCount = RecordCount / PageSize;
                }
                else
                {
                    nCount = (RecordCount / PageSize) + 1;
                }
            }
            catch
            { }
            return nCount;
        }


        public  HxControlGridViewPage()
        {

            InitializeComponent();
        }
        

        public event EventHandler OnPageChanged;


        private void lnkFirst_Click(object sender, EventArgs e)
        {

            PageIndex = 1;
            DrawControl(true);
        }

        private void lnkPrev_Click(object sender, EventArgs e)
        {

            // Math.Max keeps the index from going below 1 when Prev is pressed on the first page.
            PageIndex = Math.Max(1, PageIndex - 1);

            DrawControl(true);
        }

        private void lnkNext_Click(object sender, EventArgs e)
        {
            // Math.Min caps the index at the last page. For example, on page 50 of 50 the index
            // stays at 50.
            PageIndex = Math.Min(PageCount, PageIndex + 1);
            DrawControl(true);
        }

        private void lnkLast_Click(object sender, EventArgs e)
        {
            PageIndex = PageCount;
            DrawControl(true);
        }


        /// <summary>
        /// Sets the total through the field, then redraws with callEvent false. A host can call
        /// this after loading data without starting another page change.
        /// </summary>
        public void DrawControl(int nTotalCount)
        {
            recordCount = nTotalCount;
            DrawControl(false);
        }

        /// <summary>
        /// The summary text uses PageIndex as it stood before OnPageChanged ran. The button states
        /// are worked out after the handler returns, so they see any RecordCount or PageSize it
        /// changed.
        /// </summary>
        private void DrawControl(bool callEvent)
        {

            try
            {
                txtJumpText.Text = string.Format("{0}", PageIndex);
                txtPageSize.Text = "显示" + CurRecordCount.ToString() + "/" + PageSize.ToString() + "条, 当前第" + PageIndex.ToString() + "页/共" + PageCount.ToString() + "页, 总计"
                    + RecordCount.ToString() + "条记录";
                if (callEvent && OnPageChanged != null)
                    OnPageChanged(this, null);
                // Re-enables every button first, so that buttons disabled on an earlier draw come
                // back. The branches below then disable only what the current position forbids.
                SetFormCtrEnabled();
                // With one page or none, every navigation button and Go are disabled. Page 1
                // disables only First and Prev, and the last page disables only Next and Last.
                if (PageCount <= 1)
                {
                    lnkFirst.Enabled = false;
                    lnkPrev.Enabled = false;
                    lnkNext.Enabled = false;
                    lnkLast.Enabled = false;
                    btnGo.Enabled = false;
                }
                else if (PageIndex == 1)
                {
                    lnkFirst.Enabled = false;
                    lnkPrev.Enabled = false;

                }
                else if (PageIndex == PageCount)
                {
                    lnkNext.Enabled = false;
                    lnkLast.Enabled = false;
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Tips");
            }

        }
        /// <summary>
        /// 设置控件可用
        /// </summary>
        void SetFormCtrEnabled()
        {
            lnkFirst.Enabled = true;
            lnkPrev.Enabled = true;
            lnkNext.Enabled = true;
            lnkLast.Enabled = true;
            btnGo.Enabled = true;
        }

        private void btnGo_Click(object sender, EventArgs e)
        {
            try
            {
                int nCount = 0;
                // Text that doesn't parse, or a value of zero or less, leaves the page and the
                // display unchanged.
                if (int.TryParse(txtJumpText.Text.Trim(), out nCount) && nCount > 0)
                {
                    PageIndex = nCount;
                    DrawControl(true);

                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Tips");
            }

        }



        /// <summary>
        /// DataGridView 行变色
        /// </summary>
        /// <param name="dgv"></param>
        public static void DataGridViewRowColor(DataGridView dgv)
        {
            try
            {
                if (dgv.Rows.Count != 0)
                {
                    for (int i = 0; i < dgv.Rows.Count; i++)
                    {
                        // Even indexes (0, 2, ...) get Beige and odd ones SkyBlue, matching the
                        // defaults of the overload below.
                        if (i % 2 == 0)
                        {
                            dgv.Rows[i].DefaultCellStyle.BackColor = Color.Beige;
                        }
                        else
                        {
                            dgv.Rows[i].DefaultCellStyle.BackColor = Color.SkyBlue;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public static void DataGridViewRowColor(DataGridView dgv, Color[] clrColor)
        {
            try
            {
                // An array with fewer than two colours is replaced by the Beige and SkyBlue pair.
                // Only the first two entries are ever used, because the row index is taken modulo
                // 2.
                if (clrColor.Length < 2)
                {
                    clrColor = new Color[2];
                    clrColor[0] = Color.Beige;
                    clrColor[1] = Color.SkyBlue;

                }
                int nRowCount = dgv.Rows.Count;
                for (int i = 0; i < nRowCount; i++)
                {
                    // Row i takes clrColor[i % 2], so rows 0, 2, 4 get the first colour and rows
                    // 1, 3, 5 the second.
                    dgv.Rows[i].DefaultCellStyle.BackColor = clrColor[i % 2];
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }



}
