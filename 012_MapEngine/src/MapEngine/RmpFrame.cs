using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace MapEngine
{
    public partial class RmpFrame:IDisposable
    {
        /// <summary>
        /// The frame is inactive until WorldRect is assigned; Clear makes it inactive again.
        /// </summary>
        private MWorldRect worldRect;
        private bool isActive;
        public unsafe CCoordTransform* CoordTransform;
        public bool ActiveRmpCreateButton = false;
        public bool ActiveRmpCancelButton = false;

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

        public void Clear()
        {
            this.ActiveRmpCreateButton = false;
            this.ActiveRmpCancelButton = false;
            this.ScrRect = Rectangle.Empty;
            this.isActive = false;
        }

        /// <summary>
        /// Draws nothing while inactive. The rectangle is drawn first, then the two buttons on top
        /// of it.
        /// </summary>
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
        /// Clicks on a button count as button clicks, not frame clicks. Edges are inclusive on all
        /// four sides.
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
                Rectangle rectangle = this.ScrRect;
                if (location.Y <= rectangle.Bottom)
                {
                    return true;
                }
            }
            return false;
        }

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
        /// The corner grip is a 3-pixel square outside the rectangle, with its edges inclusive; for
        /// Top 100 and Left 50 it covers Y 97..100 and X 47..50.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool CursorOnLeftTopAngle(System.Drawing.Point location)
        {
            Rectangle scrRect = this.ScrRect;
            int num2 = scrRect.Top - 3;
            if ((location.Y >= num2) && (location.Y <= scrRect.Top))
            {
                int num3 = scrRect.Left - 3;
                if ((location.X >= num3) && (location.X <= scrRect.Left))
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
            int num = scrRect.Top - 3;
            if ((location.Y >= num) && (location.Y <= scrRect.Top))
            {
                Rectangle rectangle2 = this.ScrRect;
                if (location.X >= rectangle2.Right)
                {
                    Rectangle rectangle3 = this.ScrRect;
                    int num3 = rectangle3.Right + 3;
                    if (location.X <= num3)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool CursorOnRightBottomAngle(System.Drawing.Point location)
        {
            Rectangle scrRect = this.ScrRect;
            if (location.Y >= scrRect.Bottom)
            {
                int num2 = scrRect.Bottom + 3;
                if (location.Y <= num2)
                {
                    Rectangle rectangle2 = this.ScrRect;
                    if (location.X >= rectangle2.Right)
                    {
                        Rectangle rectangle3 = this.ScrRect;
                        int num3 = rectangle3.Right + 3;
                        if (location.X <= num3)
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
                int num2 = scrRect.Bottom + 3;
                if (location.Y <= num2)
                {
                    int num3 = scrRect.Left - 3;
                    if ((location.X >= num3) && (location.X <= scrRect.Left))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// The edge grip bands are 3 pixels wide and lie just outside the rectangle; buttons take
        /// priority over them.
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
                Rectangle rectangle2 = this.ScrRect;
                if (location.Y <= rectangle2.Bottom)
                {
                    int num = scrRect.Left - 3;
                    if ((location.X >= num) && (location.X <= scrRect.Left))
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
                Rectangle rectangle2 = this.ScrRect;
                if (location.Y <= rectangle2.Bottom)
                {
                    Rectangle rectangle3 = this.ScrRect;
                    if (location.X >= rectangle3.Right)
                    {
                        Rectangle rectangle4 = this.ScrRect;
                        int num3 = rectangle4.Right + 3;
                        if (location.X <= num3)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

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
                Rectangle rectangle2 = this.ScrRect;
                if (location.X <= rectangle2.Right)
                {
                    int num = scrRect.Top - 3;
                    if ((location.Y >= num) && (location.Y <= scrRect.Top))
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
                Rectangle rectangle2 = this.ScrRect;
                if (location.X <= rectangle2.Right)
                {
                    Rectangle rectangle3 = this.ScrRect;
                    if (location.Y >= rectangle3.Bottom)
                    {
                        Rectangle rectangle4 = this.ScrRect;
                        int num3 = rectangle4.Bottom + 3;
                        if (location.Y <= num3)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        public MWorldRect WorldRect
        {
            get
            {
                return this.worldRect;
            }
            // Assigning a world rectangle is the only thing that activates the frame.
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
        private void ReleaseUnmanaged()
        {
            this.Release();
        }
        private void DisposeManaged()
        {
            ReleaseUnmanaged();
        }
        /// <summary>
        /// Each button is a 32x32 square centred on the top edge (Top-16). Its left side is at
        /// Left+20 for Create and Left+60 for Cancel. A button is shown only if the rectangle is at
        /// least 50 or 90 pixels wide and 25 pixels tall; otherwise it returns Empty, which the hit
        /// tests treat as no button.
        /// </summary>
        private Rectangle GetButtonRect(RmpFrame.ButtonType type)
        {
            int num3;
            if (type != RmpFrame.ButtonType.RmpCreate)
            {
                num3 = 90;
            }
            else
            {
                num3 = 50;
            }
            int num2 = num3;
            if (this.isActive)
            {
                Rectangle scrRect = this.ScrRect;
                if (!scrRect.IsEmpty)
                {
                    Rectangle rectangle2 = this.ScrRect;
                    if (rectangle2.Width >= num2)
                    {
                        Rectangle rectangle3 = this.ScrRect;
                        if (rectangle3.Height >= 0x19)
                        {
                            Rectangle rectangle4 = this.ScrRect;
                            Rectangle rectangle5 = this.ScrRect;
                            Rectangle rectangle = new Rectangle((num2 + rectangle5.Left) - 30, rectangle4.Top - 0x10, 0x20, 0x20);
                            return rectangle;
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
        private enum ButtonType
        {
            RmpCreate=0,
            RmpCancel=1
        }
    }
}
