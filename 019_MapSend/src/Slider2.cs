/*
 * Implements a horizontal two-handle range control: the left handle (index 0) picks a minimum and
 * the right handle (index 1) picks a maximum among the integer steps 0 to Length - 1. Setting
 * Length resets both values to the full range. Mouse moves hit-test the handles and, while a
 * handle is held, turn the pointer's x coordinate into a step and snap the handle to that step's
 * pixel position. The paired arrays slidersPos and slidersMode hold each handle's center and
 * state. OnMouseMove, OnMouseDown and OnMouseUp move that state between hover and drag, and
 * DrawSliders reads it to pick an image. Track colors and handle images follow the main frame's
 * color scheme.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

using DevComponents.DotNetBar;

namespace MapSend
{
    public class Slider2 : UserControl
    {
        /// <summary>
        /// Handle states: NoActive is idle, Active1 means the pointer hovers over the handle, and
        /// Active2 means the handle was pressed and is being dragged.
        /// </summary>
        private enum SliderMode
        {
            NoActive = 0,
            Active1 = 1,
            Active2 = 2
        }

        /// <summary>
        /// Scaled 9x13 copies of the resource images, one per theme and state, built on first use
        /// and then reused.
        /// </summary>
        private Image sliderBlackActive1Image;
        private Image sliderBlackActive2Image;
        private Image sliderBlackNoActiveImage;
        private Image sliderBlueActive1Image;
        private Image sliderBlueActive2Image;
        private Image sliderBlueNoActiveImage;
        private IContainer components;

        /// <summary>
        /// In both arrays index 0 is the minimum handle and index 1 the maximum handle; positions
        /// are handle centers in client pixels.
        /// </summary>
        private Point[] slidersPos = new Point[2];
        private SliderMode[] slidersMode = new SliderMode[2];

        #region Properties

        private int minValue = 0;
        public int MinValue
        {
            get { return minValue; }
        }

        private int maxValue = 1;
        public int MaxValue
        {
            get { return maxValue; }
        }

        /// <summary>
        /// Number of steps; values run from 0 to length - 1, so the default of 2 allows only the
        /// steps 0 and 1.
        /// </summary>
        private int length = 2;
        public int Length
        {
            // Writing Length widens the selection to the whole new range, raising a change event
            // only for a value that moved, and then recomputes the handles' x positions; y keeps
            // whatever OnResize last set. Both events pass null as sender.
            set
            {
                length = value;
                if (minValue != 0)
                {
                    minValue = 0;
                    if (MinValueChanged != null)
                        MinValueChanged(null, EventArgs.Empty);
                }
                if (maxValue != length - 1)
                {
                    maxValue = length - 1;
                    if (MaxValueChanged != null)
                        MaxValueChanged(null, EventArgs.Empty);
                }
                slidersPos[0].X = CalculateSlidersMinPos();
                slidersPos[1].X = CalculateSlidersMaxPos();
                Invalidate();
            }
        }

        public event EventHandler MinValueChanged;

        public event EventHandler MaxValueChanged;

        /// <summary>
        /// Any scheme other than Blue gives the dark line; if reading the scheme throws, the empty
        /// catch falls through to the blue color.
        /// </summary>
        private Color ColorLine
        {
            get {
                try {
                    if (MainFrame2007.Instance.ColorScheme != DevComponents.DotNetBar.Rendering.eOffice2007ColorScheme.Blue)
                        return Color.FromArgb(37, 37, 37);
                }
                catch {
                }
                return Color.FromArgb(116, 150, 194); 
            }
        }

        private Color ColorLineShade
        {
            get
            {
                try
                {
                    if (MainFrame2007.Instance.ColorScheme != DevComponents.DotNetBar.Rendering.eOffice2007ColorScheme.Blue)
                        return Color.FromArgb(204, 204, 204);
                }
                catch
                {
                }
                return Color.FromArgb(222, 226, 236);
            }
        }

        /// <summary>
        /// Picks the black or blue hover image by the same scheme test as ColorLine and scales the
        /// resource to 9x13 on first use; an exception while reading the scheme also falls back to
        /// blue.
        /// </summary>
        private Image SliderActive1Image
        {
            get
            {
                try
                {
                    if (MainFrame2007.Instance.ColorScheme != DevComponents.DotNetBar.Rendering.eOffice2007ColorScheme.Blue)
                    {
                        if (sliderBlackActive1Image == null)
                            sliderBlackActive1Image = new Bitmap(Properties.Resources.sliderBlackActive1, new Size(9, 13));
                        return sliderBlackActive1Image;
                    }
                }
                catch
                {
                }
                if (sliderBlueActive1Image == null)
                    sliderBlueActive1Image = new Bitmap(Properties.Resources.sliderBlueActive1, new Size(9, 13));
                return sliderBlueActive1Image;
            }
        }

        private Image SliderActive2Image
        {
            get
            {
                try
                {
                    if (MainFrame2007.Instance.ColorScheme != DevComponents.DotNetBar.Rendering.eOffice2007ColorScheme.Blue)
                    {
                        if (sliderBlackActive2Image == null)
                            sliderBlackActive2Image = new Bitmap(Properties.Resources.sliderBlackActive2, new Size(9, 13));
                        return sliderBlackActive2Image;
                    }
                }
                catch
                {
                }
                if (sliderBlueActive2Image == null)
                    sliderBlueActive2Image = new Bitmap(Properties.Resources.sliderBlueActive2, new Size(9, 13));
                return sliderBlueActive2Image;
            }
        }

        private Image SliderNoActiveImage
        {
            get
            {
                try
                {
                    if (MainFrame2007.Instance.ColorScheme != DevComponents.DotNetBar.Rendering.eOffice2007ColorScheme.Blue)
                    {
                        if (sliderBlackNoActiveImage == null)
                            sliderBlackNoActiveImage = new Bitmap(Properties.Resources.sliderBlackNoActive, new Size(9, 13));
                        return sliderBlackNoActiveImage;
                    }
                }
                catch
                {
                }
                if (sliderBlueNoActiveImage == null)
                    sliderBlueNoActiveImage = new Bitmap(Properties.Resources.sliderBlueNoActive, new Size(9, 13));
                return sliderBlueNoActiveImage;
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Width and Height here are the size at construction time; OnResize recomputes both
        /// centers when the size changes.
        /// </summary>
        public Slider2()
        {
            slidersPos[0] = new Point(5, Height / 2);
            slidersPos[1] = new Point(Width - 5, Height / 2);
            slidersMode[0] = SliderMode.NoActive;
            slidersMode[1] = SliderMode.NoActive;
        }

        #endregion

        /// <summary>
        /// Any capture change resets both handles to idle, so neither keeps a hover or drag image
        /// once capture is gone.
        /// </summary>
        protected override void OnMouseCaptureChanged(EventArgs e)
        {
            slidersMode[0] = SliderMode.NoActive;
            slidersMode[1] = SliderMode.NoActive;
            base.OnMouseCaptureChanged(e);
        }

        /// <summary>
        /// Draws the track in two passes, each a line plus a light shade line offset one pixel down
        /// and right. The first pass is the rail from x = 5 to Width - 5 at mid height, and the
        /// second is a 6-pixel vertical tick at the center. The second pass takes the else branch
        /// because start was shifted to x = 6 and is no longer Point.Empty.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
            Point start = Point.Empty;
            Point end = Point.Empty;
            for (int i = 0; i < 2; i++)
            {
                if (start == Point.Empty && end == Point.Empty)
                {
                    start = new Point(5, Height / 2);
                    end = new Point(Width - 5, Height / 2);
                }
                else
                {
                    start = new Point(Width / 2, Height / 2 - 3);
                    end = new Point(Width / 2, Height / 2 + 3);
                }
                e.Graphics.DrawLine(new Pen(ColorLine), start, end);
                start.X += 1;
                start.Y += 1;
                end.X += 1;
                end.Y += 1;
                e.Graphics.DrawLine(new Pen(ColorLineShade), start, end);
            }
        }

        /// <summary>
        /// Handles are placed for the current values at the new size.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            slidersPos[0] = new Point(CalculateSlidersMinPos(), Height / 2);
            slidersPos[1] = new Point(CalculateSlidersMaxPos(), Height / 2);
            base.OnResize(e);
        }

        /// <summary>
        /// Turns a pointer x into a minimum step. Left of the 5-pixel margin gives 0, and any x
        /// within 10 pixels of the max handle gives maxValue. Otherwise d is pixels per step: with
        /// Width 210 and length 11, d = 20, so x = 47 gives (47 + 2) / 20 = 2.45, truncated to 2.
        /// </summary>
        private int CalculateMinValue(int x)
        {
            if (x < 5)
                return 0;
            if (x > slidersPos[1].X - 10)
                return maxValue;
            double d = (Width - 5d - 5d) / (length - 1d);
            return (int)((x + 7 - 5) / d);
        }

        /// <summary>
        /// Mirrors CalculateMinValue for the maximum handle. Past Width - 5 gives the last step,
        /// and any x within 10 pixels right of the min handle gives minValue. Otherwise it
        /// truncates (x - 12) / d + 1: with d = 20, x = 100 gives 88 / 20 + 1 = 5.4, so 5.
        /// </summary>
        private int CalculateMaxValue(int x)
        {
            if (x > Width - 5)
                return length - 1;
            if (x < slidersPos[0].X + 10)
                return minValue;            
            double d = (Width - 5d - 5d) / (length - 1d);
            return (int)((x - 7 - 5) / d + 1d);
        }

        /// <summary>
        /// Puts the min handle 5 pixels left of its step's track position 5 + minValue * d, so the
        /// two 5s cancel: with d = 20 and minValue 3 the center is 60. The end cases pin it to 5 or
        /// to Width - 15, which is 10 pixels left of the max handle at the last step.
        /// </summary>
        private int CalculateSlidersMinPos()
        {
            if (minValue == 0)
                return 5;
            if (minValue == length - 1)
                return Width - 5 - 10;
            double d = (Width - 5d - 5d) / (length - 1d);
            return (int)(5d + minValue * d - 5d);
        }

        /// <summary>
        /// Puts the max handle 5 pixels right of its step's track position, at 10 + maxValue * d:
        /// with d = 20 and maxValue 3 it is 70, so equal values leave the centers 10 pixels apart
        /// and their hover boxes do not overlap. The early returns pin step 0 to 15 and the last
        /// step to Width - 5, which also skips the division when length is 1.
        /// </summary>
        private int CalculateSlidersMaxPos()
        {
            if (maxValue == length - 1)
                return Width - 5;
            if (maxValue == 0)
                return 15;
            double d = (Width - 5d - 5d) / (length - 1d);
            return (int)(5d + maxValue * d + 5d);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {            
            bool invalidate = false;
            // A dragged min handle follows the pointer in whole steps: the value is recomputed
            // from e.X and the handle jumps to that step's position, not to the pointer itself.
            if (slidersMode[0] == SliderMode.Active2)
            {
                int min = CalculateMinValue(e.X);
                if (minValue != min)
                {
                    minValue = min;
                    int pos = CalculateSlidersMinPos();
                    slidersPos[0].X = pos;                    
                    invalidate = true;
                }
                if (invalidate && MinValueChanged != null)
                    MinValueChanged(null, EventArgs.Empty);
            }
            else
            {
                // When not dragged, the handle counts as hovered only if the pointer is strictly
                // within 5 pixels of its center on both axes. A repaint is flagged only when the
                // hover state flips.
                SliderMode mode = SliderMode.NoActive;

                if (e.X < slidersPos[0].X + 5 && e.X > slidersPos[0].X - 5 &&
                    e.Y < slidersPos[0].Y + 5 && e.Y > slidersPos[0].Y - 5)
                    mode = SliderMode.Active1;
                if (slidersMode[0] != mode)
                {
                    slidersMode[0] = mode;
                    invalidate = true;
                }
            }

            // The same drag-or-hover handling for the max handle; the invalidate flag is shared
            // with the min handle, and one repaint covers both.
            if (slidersMode[1] == SliderMode.Active2)
            {
                int max = CalculateMaxValue(e.X);
                if (maxValue != max)
                {
                    maxValue = max;
                    int pos = CalculateSlidersMaxPos();
                    slidersPos[1].X = pos;                    
                    invalidate = true;
                }
                if (invalidate && MaxValueChanged != null)
                    MaxValueChanged(null, EventArgs.Empty);
            }
            else
            {
                SliderMode mode = SliderMode.NoActive;

                if (e.X < slidersPos[1].X + 5 && e.X > slidersPos[1].X - 5 &&
                    e.Y < slidersPos[1].Y + 5 && e.Y > slidersPos[1].Y - 5)
                    mode = SliderMode.Active1;
                if (slidersMode[1] != mode)
                {
                    slidersMode[1] = mode;
                    invalidate = true;
                }
            }

            if (invalidate)
                Invalidate();
        }

        /// <summary>
        /// A press turns a hovered handle into a dragged one. The mouse is captured even when no
        /// handle is hit, so moves outside the control still reach OnMouseMove.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            for (int i = 0; i < 2; i++)
            {
                if (slidersMode[i] == SliderMode.Active1)
                    slidersMode[i] = SliderMode.Active2;
            }
            Capture = true;
            Invalidate();
        }

        /// <summary>
        /// On release a dragged handle goes back to hover if the pointer is still over it and to
        /// idle otherwise; capture is then released.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {            
            for (int i = 0; i < 2; i++)
            {
                if (slidersMode[i] == SliderMode.Active2)
                {
                    if (e.X < slidersPos[i].X + 5 && e.X > slidersPos[i].X - 5 &&
                        e.Y < slidersPos[i].Y + 5 && e.Y > slidersPos[i].Y - 5)
                        slidersMode[i] = SliderMode.Active1;
                    else
                        slidersMode[i] = SliderMode.NoActive;
                }
            }
            Capture = false;
            Invalidate();
        }

        /// <summary>
        /// Draws only the handles; the track comes from OnPaintBackground, which WinForms runs
        /// before OnPaint.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            DrawSliders(e.Graphics);
        }

        /// <summary>
        /// Picks each handle's image by its mode and draws it centered on the handle position; with
        /// 9x13 images the top-left corner lands 4 pixels left of and 6 pixels above the center.
        /// </summary>
        private void DrawSliders(Graphics graph)
        {
            for (int i = 0; i < 2; i++)
            {
                Image image = SliderNoActiveImage;
                if (slidersMode[i] == SliderMode.Active1)
                    image = SliderActive1Image;
                else if (slidersMode[i] == SliderMode.Active2)
                    image = SliderActive2Image;
                Point point = new Point(slidersPos[i].X - image.Width / 2,
                    slidersPos[i].Y - image.Height / 2);
                graph.DrawImage(image, point);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer setup: turns on double buffering so repaints during a drag are drawn
        /// off-screen, and applies the resource settings stored for the control.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Slider2));
            this.SuspendLayout();
            // 
            // Slider2
            // 
            this.DoubleBuffered = true;
            this.Name = "Slider2";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
        }
    }
}
