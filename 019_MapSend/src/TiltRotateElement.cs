/*
 * Holds a bitmap element that switches between a primary and an alternative image, each shown at
 * its own position. The caller sets Position and ActivePosition first. SetAlternativeImageAsActive
 * then saves the current position and moves the element to the active one. SetPrimaryImageAsActive
 * restores the saved position and the primary image. Image, Position and Active report whichever
 * state was entered last.
 */
using System.Drawing;
using MapEngine;

namespace MapSend
{
    public class TiltRotateElement
    {        
        Bitmap elementImage;

        Bitmap alternativeImage;

        Bitmap curImage;

        System.Drawing.Point imagePosition;

        System.Drawing.Point pos;

        System.Drawing.Point activePos;

        bool isActive;

        int id;

        string tooltipText;

        /// <summary>
        /// The element starts on the primary image and inactive, so SetPrimaryImageAsActive does
        /// nothing until the alternative has been shown.
        /// </summary>
        public TiltRotateElement(Bitmap bitmap, Bitmap alternativeBitmap)
        {
            elementImage = bitmap;
            alternativeImage = alternativeBitmap;
            
            this.curImage = elementImage;
            isActive = false;
        }

        public string TooltipText
        {
            get { return tooltipText; }
            set { tooltipText = value; }
        }

        public int ID
        {
            get { return id; }
            set { id = value; }
        }

        public Bitmap Image
        {
            get
            {
                return curImage;
            }
        }

        public bool Active
        {
            get
            {
                return isActive;
            }
        }

        public System.Drawing.Point ActivePosition
        {
            set
            {
                activePos = value;
            }
        }

        public System.Drawing.Point Position
        {
            get
            {
                return pos;
            }
            set
            {
                pos.X = value.X;
                pos.Y = value.Y;
            }
        }

        /// <summary>
        /// pos is saved into imagePosition before it is overwritten so the primary position can be
        /// restored later; ActivePosition must be set before this call because its current value is
        /// copied here.
        /// </summary>
        public void SetAlternativeImageAsActive()
        {            
            curImage = alternativeImage;            
            imagePosition = pos;            
            pos = activePos;
            isActive = true;
        }

        public void SetPrimaryImageAsActive()
        {
            // The guard stops a call made while already primary from moving the element to a stale
            // saved position.
            if (isActive)
            {
                curImage = elementImage;
                pos = imagePosition;
                isActive = false;
            }
        }
    }
}
