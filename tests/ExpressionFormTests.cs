/*
 * Checks the emoticon picker: a pick in a cell raises OutExp and hides the popup unless Ctrl is
 * held, gaps pick nothing, deactivation hides it, and painting draws the grid and images. Tests
 * feed the picker mouse, key, deactivate and paint events, and Table exposes the private emoticon
 * table to compare against.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using BizQQSend.AppMain.SubForm;
using Xunit;

namespace Tests
{
    public class ExpressionFormTests
    {
        static TExpressionForm Open(List<TExpItem> picked)
        {
            TExpressionForm form = new TExpressionForm();
            form.OutExp += item => picked.Add(item);
            form.Popup(120, 80);
            // Lets pending window messages run so the popup is shown before the test acts on it.
            Application.DoEvents();
            return form;
        }

        static void Press(Form form, int x, int y)
        {
            Ui.Call(typeof(Control), form, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
        }

        static TExpItem[] Table()
        {
            // ExpList is private and static, so it is read by reflection with a null target.
            return (TExpItem[])typeof(TExpressionForm).GetField("ExpList", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        }

        [Fact]
        public void PopsUpAtThePositionAndAPickRaisesOutExpAndHides()
        {
            List<TExpItem> picked = new List<TExpItem>();
            using (TExpressionForm form = Open(picked))
            {
                Assert.Equal(new Point(120, 80), form.Location);
                // (10, 10) lies in the first cell, whose code is /wx.
                Press(form, 10, 10);
                Assert.Equal("/wx", Assert.Single(picked).ExpStr);
                Assert.False(form.Visible);
            }
        }

        [Fact]
        public void WithCtrlHeldThePopupStaysUntilCtrlIsReleased()
        {
            List<TExpItem> picked = new List<TExpItem>();
            using (TExpressionForm form = Open(picked))
            {
                // A key-down with Ctrl held keeps the popup open after a pick until a key-up
                // without Ctrl.
                Ui.Call(typeof(Control), form, "OnKeyDown", new KeyEventArgs(Keys.ControlKey | Keys.Control));
                // (39, 39) is 5 px inside the cell starting at 34, the /ng item.
                Press(form, 34 + 5, 34 + 5);
                Assert.True(form.Visible);
                Ui.Call(typeof(Control), form, "OnKeyUp", new KeyEventArgs(Keys.ControlKey));
                // After the release, the pick at (212, 243) both emits /youtj and hides the popup.
                Press(form, 189 + 23, 220 + 23);
                Assert.False(form.Visible);
                Assert.Equal(new[] { "/ng", "/youtj" }, picked.ConvertAll(i => i.ExpStr));
            }
        }

        [Fact]
        public void GapsPickNothingAndHoverShowsTheHandOnlyOverACell()
        {
            List<TExpItem> picked = new List<TExpItem>();
            using (TExpressionForm form = Open(picked))
            {
                // (27, 10) falls between the first two cells and (10, 250) below the last row;
                // neither picks nor hides.
                Press(form, 27, 10);
                Press(form, 10, 250);
                Assert.Empty(picked);
                Assert.True(form.Visible);
                Ui.Call(typeof(Control), form, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, 10, 10, 0));
                Assert.Equal(Cursors.Hand, form.Cursor);
                // (29, 10) is a gap too, so the cursor goes back to Default.
                Ui.Call(typeof(Control), form, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, 29, 10, 0));
                Assert.Equal(Cursors.Default, form.Cursor);
            }
        }

        [Fact]
        public void LeavingThePopupHidesIt()
        {
            using (TExpressionForm form = Open(new List<TExpItem>()))
            {
                Ui.Call(typeof(Form), form, "OnDeactivate", System.EventArgs.Empty);
                Assert.False(form.Visible);
            }
        }

        [Fact]
        public void PaintDrawsTheGridAndTheImages()
        {
            using (TExpressionForm form = Open(new List<TExpItem>()))
            using (Bitmap shot = new Bitmap(form.ClientSize.Width, form.ClientSize.Height))
            {
                using (Graphics g = Graphics.FromImage(shot))
                {
                    g.Clear(Color.White);
                    Ui.Call(typeof(Control), form, "OnPaint", new PaintEventArgs(g, form.ClientRectangle));
                }
                // Black pixels are grid lines; (29, 10) in a gap stays white.
                Assert.Equal(Color.Black.ToArgb(), shot.GetPixel(31, 100).ToArgb());
                Assert.Equal(Color.Black.ToArgb(), shot.GetPixel(200, 248).ToArgb());
                Assert.Equal(Color.White.ToArgb(), shot.GetPixel(29, 10).ToArgb());
                Bitmap first = (Bitmap)Table()[0].ExpImage;
                // Images are drawn 3 px inside their cell: the first item's image pixel (12, 12)
                // lands at (15, 15).
                Assert.Equal(first.GetPixel(12, 12).ToArgb(), shot.GetPixel(3 + 12, 3 + 12).ToArgb());
            }
        }

        [Fact]
        public void TheTableHoldsTheImagesAndGetRandomExpPicksFromIt()
        {
            TExpItem[] table = Table();
            // 105 emoticons, each with a 24×24 image.
            Assert.Equal(105, table.Length);
            Assert.All(table, item => Assert.Equal(new Size(24, 24), item.ExpImage.Size));
            Assert.Contains(TExpressionForm.GetRandomExp(), table);
        }
    }
}
