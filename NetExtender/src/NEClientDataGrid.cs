/*
 * A DataGridView that paints its background as a slice of a vertical gradient sized to its
 * grandparent's client area, so the grid matches that gradient. Every scroll forces a full
 * Refresh, which reruns the background paint. Each paint also makes header and column cell
 * backgrounds transparent so the gradient shows through the cells.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace NetExtender
{
    public class NEClientDataGrid : DataGridView
    {
        public NEClientDataGrid()
        {
        }

        protected override void OnScroll(ScrollEventArgs e)
        {
            base.OnScroll(e);

            // Repaints the whole grid after each scroll so the background slice is redrawn under
            // the moved cells.
            Refresh();
        }

        protected override void PaintBackground(Graphics graphics, Rectangle clipBounds, Rectangle gridBounds)
        {
            base.PaintBackground(graphics, clipBounds, gridBounds);

            // Area of the gradient to copy: the grid's Location shifted by 110 and 56, at the
            // grid's own size. A grid at (10, 20) sized 300x200 copies from (120, 76) to (420,
            // 276).
            Rectangle sourceRect = new Rectangle(
                Location.X + 110,
                Location.Y + 56,
                Width,
                Height
            );

            Rectangle destRect = new Rectangle(0, 0, sourceRect.Width, sourceRect.Height);

            // A new bitmap the size of Parent.Parent's client area is allocated and filled on
            // every paint, so the grid needs both a parent and a grandparent when it paints.
            Bitmap gridBackground = new Bitmap(Parent.Parent.ClientRectangle.Width, Parent.Parent.ClientRectangle.Height);
            // An angle of 90 runs the gradient top to bottom, from the lighter color to the darker
            // one.
            using (LinearGradientBrush gradientBrush = new LinearGradientBrush(Parent.Parent.ClientRectangle, Color.FromArgb(60, 62, 74), Color.FromArgb(47, 48, 56), 90f))
            {
                using (Graphics backgroundGraphics = Graphics.FromImage(gridBackground))
                    backgroundGraphics.FillRectangle(gradientBrush, Parent.Parent.ClientRectangle);
            }

            // DrawImage takes the destination first. destRect is where the slice lands at the
            // grid's origin, and sourceRect is the gradient area copied.
            graphics.DrawImage(gridBackground, destRect, sourceRect, GraphicsUnit.Pixel);
            gridBackground.Dispose();

            // Runs on every paint, so columns added later also get transparent backgrounds.
            SetCellsTransparent();
        }

        public void SetCellsTransparent()
        {
            // Header back colors only take effect with visual styles off for headers.
            EnableHeadersVisualStyles = false;

            ColumnHeadersDefaultCellStyle.BackColor = Color.Transparent;
            RowHeadersDefaultCellStyle.BackColor = Color.Transparent;

            foreach (DataGridViewColumn column in Columns)
            {
                column.DefaultCellStyle.BackColor = Color.Transparent;
                // Clearing SelectionBackColor too means selected cells show the gradient rather
                // than a highlight fill.
                column.DefaultCellStyle.SelectionBackColor = Color.Transparent;
            }
        }
    }
}
