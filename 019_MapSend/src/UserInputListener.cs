using System;
using System.Windows.Forms;
using System.Drawing;
using MapEngine;
using MapSend.Utils;
using UserObjectsBase;
using static MapSend.Multimedia.MediaContainer;
using MapSend.Contacts;

namespace MapSend
{
    /// <summary>
    /// Base for the map-view input modes. Every handler does nothing and every query returns null,
    /// so a subclass overrides only what it uses. The view swaps the active listener through its
    /// InputListener property.
    /// </summary>
    public class UserInputListener
    {
        public virtual void OnKeyDown(object sender, KeyEventArgs e)
        {
        }
        public virtual void OnKeyUp(object sender, KeyEventArgs e)
        {
        }
        public virtual void OnMouseDown(object sender, MouseEventArgs e)
        {
        }
        public virtual void OnMouseEnter(object sender, EventArgs e)
        {
        }
        public virtual void OnMouseLeave(object sender, EventArgs e)
        {
        }
        public virtual void OnMouseMove(object sender, MouseEventArgs e)
        {
        }
        public virtual void OnMouseUp(object sender, MouseEventArgs e)
        {
        }
        public virtual void OnMouseWheel(object sender, MouseEventArgs e)
        {
        }
        public virtual void OnMouseDoubleClick(object sender, MouseEventArgs e)
        {
        }
        //-------------------------------------------------------------------------------
        //! @name Запрос информации для отображения в интерфейсе
        //! @{

        public virtual UDSCachedData GetUDSCachedData(Point position)
        {
            // Null means there is nothing to report at this position; subclasses that don't
            // inspect the map keep this.
            return null;
        }
        public virtual UserObjectDesc GetUserObjectDesc(Point position)
        {
            return null;
        }
        public virtual CommonMapObjectInfo GetMapObjectInfo(Point position)
        {
            return null;
        }


        //! @}
        //-------------------------------------------------------------------------------
        /*!
         * \name Вспомогательные методы для менторов.
         * \{
         * Предоставляемые вспомогательные методы для менторов дают возможность по позиции
         * `position' на экране узнать объекты на карте (на которые в данной позиции указывает пользователь).
         */

        /*!
         * Возвращает текст для отображения в ToolTip. Всплывающее сообщение, подсказки и т.п.
         * \param position - позиция на экране.
         * \return - строка, для отображения. Если объекта на указанной позиции не
         * существует, то должен вернуть null.
         */
        public virtual string GetToolTipInspectionText(Point position)
        {
            return null; // Нет информации
        }
        /*!
         * Возвращает текст для отображения в StatusBar. строка состояния.
         * \param position - позиция на экране.
         * \return - строка, для отображения. Если объекта на указанной позиции не
         * существует, то должен вернуть null.
         */
        public virtual string GetStatusBarInspectionText(Point position)
        {
            return null; // Нет информации
        }
        //! @}
        //!-------------------------------------------------------------------------------
        /*!
         * \name API для менторов.
         * \{
         * В данном перечислении перечислены методы связанные с API для менторов:
         * MouseCursor - получение курсора определённого вида;
         * TurnedOn - мышьное состояние включено;
         * TurnedOff - мышьное состояние выключено;
         * CanUse - может ли использоваться mentor в данный момент.
         * */
        public virtual Cursor MouseCursor
        {
            get
            {
                // Modes that don't set their own cursor show the plain arrow.
                return (Cursors.Arrow);
            }
        }
        public virtual void TurnedOn()
        {
        }
        /// <summary>
        /// Called when the view stops using this listener. A subclass that runs timers or
        /// animations should halt them here.
        /// </summary>
        public virtual void TurnedOff()
        {
        }
        public virtual bool CanUse()
        {
            // By default a listener is always usable.
            return (true);
        }
        //! @}
        public virtual void OnMapPositionChanged()
        {
        }
        public virtual void OnMouseClick(object sender, MouseEventArgs e)
        {
        }
    }
}
