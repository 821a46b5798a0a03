/*
 * Tracks an on-screen selection frame for RMP export and answers hit tests against it: the frame
 * body, two buttons across its top edge, four corner handles and four edge lines. The frame
 * becomes active when WorldRect is assigned and inactive again on Clear. DrawFrame draws only
 * while the frame is active, first the rectangle and then the create and cancel buttons. Hit tests
 * read ScrRect and take button positions from GetButtonRect; the frame-body and edge tests return
 * false over a button. Edge and corner zones are 3-pixel bands just outside the rectangle, with
 * every bound inclusive.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace MapEngine
{
    public partial class RmpFrame:IDisposable
    {
        private MWorldRect worldRect;
        private bool isActive;
        /// <summary>
        /// Native coordinate transform set by SetCoordTransform; it stays null until then.
        /// </summary>
        public unsafe CCoordTransform* CoordTransform;
        public bool ActiveRmpCreateButton = false;
        public bool ActiveRmpCancelButton = false;

        /// <summary>
        /// The device argument is not used here; the frame starts inactive, with an all-zero world
        /// rectangle and no transform.
        /// </summary>
        public unsafe RmpFrame(IDirect3DDevice9* device)
        {
            this.CoordTransform = null;
            this.worldRect.x0 = 0.0;
            this.worldRect.x1 = 0.0;
            this.worldRect.y0 = 0.0;
            this.worldRect.y1 = 0.0;
            this.ActiveRmpCreateButton = false;
            this.ActiveRmpCancelButton = false;
            this.isActive = false;
        }

        ~RmpFrame()
        {
            Dispose(false);
        }

        public unsafe void SetCoordTransform(CCoordTransform* cnv)
        {
            this.CoordTransform = cnv;
        }

        /// <summary>
        /// Empties ScrRect and deactivates the frame, so DrawFrame draws nothing and both button
        /// tests return false until WorldRect is set again.
        /// </summary>
        public void Clear()
        {
            this.ActiveRmpCreateButton = false;
            this.ActiveRmpCancelButton = false;
            this.ScrRect = Rectangle.Empty;
            this.isActive = false;
        }

        public unsafe void DrawFrame(IDirect3DDevice9* device)
        {
            if (!this.isActive)
            {
                return;
            }
            this.DrawScreenRect(device);
            this.DrawButton(RmpFrame.ButtonType.RmpCreate, device);
            this.DrawButton(RmpFrame.ButtonType.RmpCancel, device);
        }

        /// <summary>
        /// True inside ScrRect with inclusive edges, except over either button. Example: with
        /// ScrRect at left 100, top 200, width 120 and height 40, the point (100, 240) counts as
        /// inside, because Right and Bottom are included.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool CursorOnFrame(System.Drawing.Point location)
        {
            if (this.CursorOnRmpCreateButton(location) || this.CursorOnRmpCancelButton(location))
            {
                return false;
            }
            Rectangle scrRect = this.ScrRect;
            if ((location.X >= scrRect.Left) && (location.X <= scrRect.Right) && (location.Y >= scrRect.Top))
            {
                if (location.Y <= scrRect.Bottom)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Only an active frame with a non-empty button rectangle can be hit; bounds are inclusive,
        /// so a 32-pixel button accepts 33 pixel columns.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool CursorOnRmpCreateButton(System.Drawing.Point location)
        {
            Rectangle buttonRect = this.GetButtonRect(RmpFrame.ButtonType.RmpCreate);
            if (this.isActive && !buttonRect.IsEmpty)
            {
                if ((location.X >= buttonRect.Left) && (location.X <= buttonRect.Right) && (location.Y >= buttonRect.Top))
                {
                    return (location.Y <= buttonRect.Bottom);
                }
                return false;
            }
            return false;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool CursorOnRmpCancelButton(System.Drawing.Point location)
        {
            Rectangle buttonRect = this.GetButtonRect(RmpFrame.ButtonType.RmpCancel);
            if (this.isActive && !buttonRect.IsEmpty)
            {
                if ((location.X >= buttonRect.Left) && (location.X <= buttonRect.Right) && (location.Y >= buttonRect.Top))
                {
                    return (location.Y <= buttonRect.Bottom);
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// This corner handle is the 4x4 pixel block from Left-3 to Left and from Top-3 to Top,
        /// inclusive; it checks neither isActive nor the buttons.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool CursorOnLeftTopAngle(System.Drawing.Point location)
        {
            Rectangle scrRect = this.ScrRect;
            if ((location.Y >= scrRect.Top - 3) && (location.Y <= scrRect.Top))
            {
                if ((location.X >= scrRect.Left - 3) && (location.X <= scrRect.Left))
                {
                    return true;
                }
            }
            return false;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool CursorOnRightTopAngle(System.Drawing.Point location)
        {
            Rectangle scrRect = this.ScrRect;
            if ((location.Y >= scrRect.Top - 3) && (location.Y <= scrRect.Top))
            {
                if (location.X >= scrRect.Right)
                {
                    if (location.X <= scrRect.Right + 3)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// The bottom-right handle spans Right to Right+3 and Bottom to Bottom+3, inclusive.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool CursorOnRightBottomAngle(System.Drawing.Point location)
        {
            Rectangle scrRect = this.ScrRect;
            if (location.Y >= scrRect.Bottom)
            {
                if (location.Y <= scrRect.Bottom + 3)
                {
                    if (location.X >= scrRect.Right)
                    {
                        if (location.X <= scrRect.Right + 3)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool CursorOnLeftBottomAngle(System.Drawing.Point location)
        {
            Rectangle scrRect = this.ScrRect;
            if (location.Y >= scrRect.Bottom)
            {
                if (location.Y <= scrRect.Bottom + 3)
                {
                    if ((location.X >= scrRect.Left - 3) && (location.X <= scrRect.Left))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// The left edge zone covers X from Left-3 to Left over the full height from Top to Bottom,
        /// so it overlaps both left corner handles at Y = Top and Y = Bottom.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool CursorOnLeftVerticalLine(System.Drawing.Point location)
        {
            if (this.CursorOnRmpCreateButton(location) || this.CursorOnRmpCancelButton(location))
            {
                return false;
            }
            Rectangle scrRect = this.ScrRect;
            if (location.Y >= scrRect.Top)
            {
                if (location.Y <= scrRect.Bottom)
                {
                    if ((location.X >= scrRect.Left - 3) && (location.X <= scrRect.Left))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool CursorOnRightVerticalLine(System.Drawing.Point location)
        {
            if (this.CursorOnRmpCreateButton(location) || this.CursorOnRmpCancelButton(location))
            {
                return false;
            }
            Rectangle scrRect = this.ScrRect;
            if (location.Y >= scrRect.Top)
            {
                if (location.Y <= scrRect.Bottom)
                {
                    if (location.X >= scrRect.Right)
                    {
                        if (location.X <= scrRect.Right + 3)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// The top edge zone is the band from Top-3 to Top between Left and Right; the buttons
        /// straddle the top edge, so a point over one is rejected first.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool CursorOnTopHorizontalLine(System.Drawing.Point location)
        {
            if (this.CursorOnRmpCreateButton(location) || this.CursorOnRmpCancelButton(location))
            {
                return false;
            }
            Rectangle scrRect = this.ScrRect;
            if (location.X >= scrRect.Left)
            {
                if (location.X <= scrRect.Right)
                {
                    if ((location.Y >= scrRect.Top - 3) && (location.Y <= scrRect.Top))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool CursorOnBottomHorizontalLine(System.Drawing.Point location)
        {
            if (this.CursorOnRmpCreateButton(location) || this.CursorOnRmpCancelButton(location))
            {
                return false;
            }
            Rectangle scrRect = this.ScrRect;
            if (location.X >= scrRect.Left)
            {
                if (location.X <= scrRect.Right)
                {
                    if (location.Y >= scrRect.Bottom)
                    {
                        if (location.Y <= scrRect.Bottom + 3)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Setting the world rectangle activates the frame, and only Clear turns it off again.
        /// </summary>
        public MWorldRect WorldRect
        {
            get
            {
                return this.worldRect;
            }
            set
            {
                this.worldRect = value;
                this.isActive = true;
            }
        }

        public bool IsActive
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return this.isActive;
            }
        }
        /// <summary>
        /// Release is the only cleanup step here, reached from both Dispose and the finalizer.
        /// </summary>
        private void ReleaseUnmanaged()
        {
            this.Release();
        }
        private void DisposeManaged()
        {
            ReleaseUnmanaged();
        }
        /// <summary>
        /// The button's left is Left + minWidth - 30, its top is Top - 16, and its size is 32x32.
        /// The frame must be active, non-empty, at least minWidth wide and at least 25 high.
        /// Example: ScrRect at left 100, top 200, width 120 and height 40 puts Create at (120, 184)
        /// and Cancel at (160, 184); a frame 60 wide shows only Create.
        /// </summary>
        private Rectangle GetButtonRect(RmpFrame.ButtonType type)
        {
            int minWidth;
            if (type != RmpFrame.ButtonType.RmpCreate)
            {
                minWidth = 90;
            }
            else
            {
                minWidth = 50;
            }
            if (this.isActive)
            {
                Rectangle scrRect = this.ScrRect;
                if (!scrRect.IsEmpty)
                {
                    if (scrRect.Width >= minWidth)
                    {
                        if (scrRect.Height >= 0x19)
                        {
                            return new Rectangle((minWidth + scrRect.Left) - 30, scrRect.Top - 0x10, 0x20, 0x20);
                        }
                    }
                }
            }
            return Rectangle.Empty;
        }
        #region IDisposable Members
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                DisposeManaged();
            }
            else
            {
                ReleaseUnmanaged();
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
        /// <summary>
        /// Selects the button layout in GetButtonRect: RmpCreate uses minWidth 50, and any other
        /// value uses 90.
        /// </summary>
        private enum ButtonType
        {
            RmpCreate=0,
            RmpCancel=1
        }
    }
}
