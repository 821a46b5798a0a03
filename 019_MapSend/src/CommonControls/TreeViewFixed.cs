using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace MapSend.CommonControls
{
    /// <summary>
    /// Элемент управления на основе древовидного представления с добавленные свойствами.
    /// </summary>
    class TreeViewFixed : TreeView
    {
        #region Установка/чтение положения скроллинга окна

        /// <summary>
        /// Scroll bar identifiers and scroll message codes passed to user32 by the methods below.
        /// </summary>
        const int SB_HORZ = 0;
        const int SB_VERT = 1;
        const int WM_HSCROLL = 0x0114;
        const int WM_VSCROLL = 0x0115;
        const int SB_THUMBPOSITION = 4;

        /// <summary>
        /// Создать элемент управления на основе древовидного представления с добавленные свойствами.
        /// </summary>
        public TreeViewFixed()
            : base()
        { }

        /// <summary>
        /// Метод для чтения положения скроллинга, так как такового нет изначально
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        static extern int GetScrollPos(int hWnd, int nBar);

        /// <summary>
        /// Метод для установки положения скроллинга, так как такового нет изначально
        /// </summary>
        [DllImport("user32.dll")]
        static extern int SetScrollPos(IntPtr hWnd, int nBar, int nPos, bool bRedraw);

        /// <summary>
        /// Метод для отправки сообщения окну
        /// </summary>
        [DllImport("user32.dll")]
        static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Возвращает горизонтальную позицию скроллинга
        /// </summary>
        public int GetTreeViewHorizontalScrollPos()
        {
            return GetScrollPos((int)this.Handle, SB_HORZ);
        }

        /// <summary>
        /// Возвращает вертикальную позицию скроллинга
        /// </summary>
        public int GetTreeViewVerticalScrollPos()
        {
            return GetScrollPos((int)this.Handle, SB_VERT);
        }

        /// <summary>
        /// Устанавливает горизонтальную позицию скроллинга
        /// </summary>
        public void SetTreeViewHorizontalScrollPos(int scrollPosition)
        {
            // SetScrollPos only moves the thumb, and the message that follows makes the tree
            // scroll its content to match. wParam holds the position in the high word and
            // SB_THUMBPOSITION in the low word. Position 5 gives 0x50004, so only positions up to
            // 65535 fit.
            SetScrollPos(this.Handle, SB_HORZ, scrollPosition, true);
            SendMessage(this.Handle, WM_HSCROLL, (IntPtr)((scrollPosition << 16) | SB_THUMBPOSITION), IntPtr.Zero);
        }

        /// <summary>
        /// Устанавливает вертикальную позицию скроллинга
        /// </summary>
        public void SetTreeViewVerticalScrollPos(int scrollPosition)
        {
            // Same two steps as the horizontal case. Without the message the bar and the content
            // drift apart.
            SetScrollPos(this.Handle, SB_VERT, scrollPosition, true);
            SendMessage(this.Handle, WM_VSCROLL, (IntPtr)((scrollPosition << 16) | SB_THUMBPOSITION), IntPtr.Zero);
        }

        #endregion



        #region Блокировка двойного щелчка по чекбоксу

        const int CHECKBOX_WIDTH = 12;

        /// <summary>
        /// Swallows this one message with a zero result when it lands on a node's checkbox, so the
        /// base handler never sees it. Every other message passes through unchanged.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == 0x203)
                if (IsOnCheckBox(m))
                {
                    m.Result = IntPtr.Zero;
                    return;
                }

            base.WndProc(ref m);
        }

        /// <summary>
        /// x is the low 16 bits of lParam and y the bits above them.
        /// </summary>
        int GetXLParam(IntPtr lParam)
        {
            return lParam.ToInt32() & 0xFFFF;
        }

        int GetYLParam(IntPtr lParam)
        {
            return lParam.ToInt32() >> 16;
        }

        /// <summary>
        /// The checkbox is taken to be CHECKBOX_WIDTH pixels left of a 4-pixel gap and the image
        /// width, both edges included. With Bounds.Left 60 and 16-pixel images, textX is 40 and x
        /// from 28 to 40 is a hit. Only x is tested; y just picks the node.
        /// </summary>
        bool IsOnCheckBox(Message m)
        {
            int x = GetXLParam(m.LParam);
            int y = GetYLParam(m.LParam);
            TreeNode tn = GetNodeAt(x, y);

            // With no node under the point, the message is not swallowed.
            if (tn == null)
                return false;

            int imageWidth = ImageList == null ? 0 : ImageList.ImageSize.Width;
            int textX = tn.Bounds.Left - 4 - imageWidth;

            int checkBoxY = textX - CHECKBOX_WIDTH;

            if (checkBoxY <= x && x <= textX)
                return true;
            else
                return false;
        }
        #endregion
    }
}
