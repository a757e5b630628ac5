/*
 * Tests the pager control: its summary text, page count, which buttons are enabled, moving between
 * pages, jumping to a typed page, and alternating row colours. Each test starts with PageSize and
 * CurRecordCount at 50 and counts OnPageChanged events in nChanged. Clicks are raised through
 * Control's protected OnClick. The enabled state is read as a five-digit string.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using HxCommonLib.Ctrl;
using Xunit;

namespace HxCommonLib.Tests
{
    public class PagerTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test starts with a fresh pager and
        /// nChanged at zero.
        /// </summary>
        private readonly HxControlGridViewPage pager = new HxControlGridViewPage { PageSize = 50, CurRecordCount = 50 };
        private int nChanged;

        public PagerTests()
        {
            pager.OnPageChanged += (s, e) => nChanged++;
        }

        // The buttons are wired to their handlers by the designer; raise their Click as a user would.
        private void Click(string name)
        {
            // OnClick is protected, so it is reached by reflection. Calling it runs the handler
            // even when the control is disabled.
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(pager.Controls[name], new object[] { EventArgs.Empty });
        }

        private string Enabled()
        {
            string s = "";
            // The digits run in the order first, previous, next, last, go. For example, "00111"
            // means first and previous are off.
            foreach (string name in new[] { "lnkFirst", "lnkPrev", "lnkNext", "lnkLast", "btnGo" })
                s += pager.Controls[name].Enabled ? "1" : "0";
            return s;
        }

        [Fact]
        public void DrawControlShowsCountsAndNavigationMovesPages()
        {
            // 101 records at 50 per page round up to 3 pages. Drawing alone raises no page change.
            pager.DrawControl(101);
            Assert.Equal("显示50/50条, 当前第1页/共3页, 总计101条记录", pager.Controls["txtPageSize"].Text);
            Assert.Equal("00111", Enabled());
            Assert.Equal(0, nChanged);

            Click("lnkNext");
            Assert.Equal(2, pager.PageIndex);
            Assert.Equal("11111", Enabled());
            Click("lnkLast");
            Assert.Equal(3, pager.PageIndex);
            // On the last page, next and last are turned off.
            Assert.Equal("11001", Enabled());
            Click("lnkNext");
            Assert.Equal(3, pager.PageIndex);
            Click("lnkPrev");
            Assert.Equal(2, pager.PageIndex);
            Click("lnkFirst");
            Click("lnkPrev");
            Assert.Equal(1, pager.PageIndex);
            // Six clicks raise six events. The Next on page 3 and the Prev on page 1 leave the
            // page unchanged but still raise OnPageChanged.
            Assert.Equal(6, nChanged);
        }

        [Fact]
        public void PageCountIsCeilingAndOnePageDisablesAll()
        {
            pager.DrawControl(100);
            Assert.Equal(2, pager.PageCount);
            pager.DrawControl(50);
            Assert.Equal(1, pager.PageCount);
            // With only one page, every button is turned off, including go.
            Assert.Equal("00000", Enabled());
            pager.DrawControl(0);
            Assert.Equal(0, pager.PageCount);
        }

        [Fact]
        public void GoJumpsToTypedPage()
        {
            pager.DrawControl(500);
            // 500 records give 10 pages, so 7 is in range. The spaces are trimmed, and the box is
            // rewritten as "7".
            pager.Controls["txtJumpText"].Text = " 7 ";
            Click("btnGo");
            Assert.Equal(7, pager.PageIndex);
            Assert.Equal(1, nChanged);
            Assert.Equal("7", pager.Controls["txtJumpText"].Text);
        }

        [Theory]
        [InlineData("abc")]
        [InlineData("0")]
        public void GoIgnoresBadPage(string text)
        {
            pager.DrawControl(500);
            pager.Controls["txtJumpText"].Text = text;
            Click("btnGo");
            Assert.Equal(1, pager.PageIndex);
            // Text that is not a number and page 0 both leave page 1 in place and raise no event.
            Assert.Equal(0, nChanged);
        }

        private static DataGridView Grid(int nRows)
        {
            DataGridView dgv = new DataGridView { AllowUserToAddRows = false, ColumnCount = 1 };
            for (int i = 0; i < nRows; i++)
                dgv.Rows.Add();
            return dgv;
        }

        private static Color[] Colors(DataGridView dgv)
        {
            Color[] colors = new Color[dgv.Rows.Count];
            for (int i = 0; i < colors.Length; i++)
                colors[i] = dgv.Rows[i].DefaultCellStyle.BackColor;
            return colors;
        }

        [Fact]
        public void RowColorsAlternateAndOverloadsAgree()
        {
            DataGridView dgv = Grid(3);
            HxControlGridViewPage.DataGridViewRowColor(dgv);
            // Without a colour list, rows alternate Beige and SkyBlue.
            Assert.Equal(new[] { Color.Beige, Color.SkyBlue, Color.Beige }, Colors(dgv));

            dgv = Grid(3);
            HxControlGridViewPage.DataGridViewRowColor(dgv, new[] { Color.Red });
            // A single-colour list is ignored and the default pair is used.
            Assert.Equal(new[] { Color.Beige, Color.SkyBlue, Color.Beige }, Colors(dgv));

            dgv = Grid(3);
            HxControlGridViewPage.DataGridViewRowColor(dgv, new[] { Color.Red, Color.Green, Color.Blue });
            // With three colours, only the first two alternate by row: Red, Green, Red.
            Assert.Equal(new[] { Color.Red, Color.Green, Color.Red }, Colors(dgv));
        }
    }
}
