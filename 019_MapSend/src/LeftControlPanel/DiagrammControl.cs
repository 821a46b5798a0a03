/*
 * Draws five bars of increasing height at the right edge of the control. The first columnCount
 * bars are filled and the rest are outlined, all in the same green. Each paint draws into an
 * offscreen bitmap and copies it to the screen in one call.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace MapSend.LeftControlPanel {
    public class DiagrammControl : UserControl {

        public int columnCount = 0;

        protected override void OnPaint(PaintEventArgs e) {
            Bitmap bitmap = new Bitmap(Width, Height);
            Graphics gr = Graphics.FromImage(bitmap);
            // There are five bars, 8 pixels apart, and the last one is 6 wide, so 4 * 8 + 6 = 38
            // and the row ends at the right edge.
            int i = Width - 38; //Диаграмма 38 пикселей шириной
            int height = 9; //Высота первого прямоугольника
            for (int j = 0; j < 5; j++) {
                if (j < columnCount) {
                    Color col = Color.FromArgb(25, 198, 2);
                    gr.FillRectangle(new SolidBrush(col), i, bitmap.Height-height,
                        6, height);
                } else {
                    Color col = Color.FromArgb(25, 198, 2);
                    gr.DrawRectangle(new Pen(col), i, bitmap.Height-1-height,
                        5, height);
                }
                i += 8;
                // Bar heights run 9, 13, 17, 21 and 25 pixels.
                height += 4;
            }
            e.Graphics.DrawImage(bitmap, new Point(0,0));
            gr.Dispose();
            bitmap.Dispose();
        }

    }
}
