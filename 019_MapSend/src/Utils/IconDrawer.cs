/*
 * Renders small legend-style bitmaps for map layers, choosing a drawer by the layer's object type.
 * Each drawer reads its attributes from the maps manager's draw info and returns null when nothing
 * visible would be drawn. Otherwise it paints onto a bitmap from DrawBackgroundIcon, which fills
 * an inset rectangle with the default area colour and may add a one-pixel border. All lines go
 * through DrawLine, which maps line styles to GDI+ pen settings and passes railroad style to
 * DrawRailroad. Area textures are adjusted in place by CorrectTextureBitmap before being tiled.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace MapSend.Utils
{
    public class IconDrawer
    {
        /// <summary>
        /// Source of both the layer info (object type) and the per-layer draw attributes used by
        /// every drawer.
        /// </summary>
        private MapEngine.MapsInfoManager mapsManager;


        public IconDrawer(MapEngine.MapsInfoManager mapsManager)
        {
            this.mapsManager = mapsManager;
        }


        /// <summary>
        /// Returns null for any object type without a case below, and passes through null from the
        /// chosen drawer, so callers must handle a missing icon.
        /// </summary>
        public Bitmap DrawIconForLayer(int absLayNo, int width, int height)
        {
            // The int layer number is cast to UInt32 here, while the drawers pass it as int to the
            // draw-info getters.
            MapEngine.LayerInfo laySpec = mapsManager.GetLayerInfo((UInt32)absLayNo);
            switch (laySpec.ObjType)
            {
                case MapEngine.ObjectType.Area:
                    return this.DrawAreaIcon(absLayNo, width, height);

                case MapEngine.ObjectType.Chain:
                    return this.DrawChainIcon(absLayNo, width, height);

                case MapEngine.ObjectType.Point:
                    return this.DrawPointIcon(absLayNo, width, height);

                case MapEngine.ObjectType.POIPoint:
                    return this.DrawPOIPointIcon(absLayNo, width, height);
            }

            return null;
        }


        /// <summary>
        /// Every icon starts from this bitmap: the fill covers the rectangle inset by 2 pixels, and
        /// the border, when drawn, runs along pixel 1 and width-2 / height-2, just outside the
        /// fill.
        /// </summary>
        private Bitmap DrawBackgroundIcon(int width, int height)
        {
            MapEngine.AreaAttributes backAreaAttribs = MapEngine.LayerDrawInfo.GetDefaultAreaAttributes();
            Brush backBrush = new SolidBrush(Color.FromArgb(backAreaAttribs.color.a, backAreaAttribs.color.r, backAreaAttribs.color.g, backAreaAttribs.color.b));
            if (backBrush == null) return null;
            
            Bitmap bmpIcon = new Bitmap(width, height);
            Graphics grp = Graphics.FromImage(bmpIcon);

            Rectangle rect = new Rectangle(2, 2, width - 4, height - 4);
            grp.FillRectangle(backBrush, rect);

            if (backAreaAttribs.borderStyle != MapEngine.LineStyle.None) 
            {
                MapEngine.SingleLineAttributes attrib = new MapEngine.SingleLineAttributes();
                attrib.style = backAreaAttribs.borderStyle;
                attrib.width = 1;
                // A solid-colour fill gets a fixed border colour; any other fill type reuses the
                // area's own colour for the border.
                attrib.color = backAreaAttribs.fill_type == MapEngine.AreaFillType.Color ? new MapEngine.DrawingColor(64, 64, 64, 255) : backAreaAttribs.color;
                
                this.DrawLine(grp, 1, 1, width - 2, 1, attrib);
                this.DrawLine(grp, width - 2, 1, width - 2, height - 2, attrib);
                this.DrawLine(grp, width - 2, height - 2, 1, height - 2, attrib);
                this.DrawLine(grp, 1, height - 2, 1, 1, attrib);
            }

            grp.Dispose();
            return bmpIcon;
        }


        private Bitmap DrawChainIcon(int absLayNo, int width, int height)
        {
            MapEngine.LineAttributes lineAttrs = mapsManager.DrawInfo.GetLineAttributes(absLayNo);
            if (lineAttrs == null) return null;

            // If all three line parts have no style, there is nothing to draw, so no icon is
            // produced.
            if (lineAttrs.wide_line_bottom.style == MapEngine.LineStyle.None &&
                lineAttrs.wide_line_centre.style == MapEngine.LineStyle.None &&
                lineAttrs.narrow_line.style == MapEngine.LineStyle.None)
            {
                return null;
            }

            // A chain counts as double only when the bottom wide line has a real, non-railroad
            // style and the centre line is styled too; otherwise only the narrow line is drawn.
            bool isDouble = lineAttrs.wide_line_bottom.style != MapEngine.LineStyle.None && lineAttrs.wide_line_bottom.style != MapEngine.LineStyle.RailRoad &&
                            lineAttrs.wide_line_centre.style != MapEngine.LineStyle.None;
            if (isDouble)
            {
                // For a double line the icon is skipped only when both wide parts are fully
                // transparent; a single line is skipped when the narrow line is.
                if (lineAttrs.wide_line_bottom.color.a == 0 && lineAttrs.wide_line_centre.color.a == 0)
                    return null;
            }
            else
            {
                if (lineAttrs.narrow_line.color.a == 0)
                    return null;
            }

            Bitmap bmpIcon = this.DrawBackgroundIcon(width, height);
            if (bmpIcon == null) return null;
            Graphics grp = Graphics.FromImage(bmpIcon);

            
            if (isDouble)
            {
                // Double lines are drawn as two rows: the wide pair at a quarter of the height and
                // the narrow line at three quarters, e.g. height 16 gives rows at y 4 and y 12.
                int iconPadding = height / 4;

                int xStart = 3;
                int yStart = iconPadding;
                int xEnd = width - 3;
                int yEnd = iconPadding;

                // Map widths are halved to fit the icon, with a floor of 2 for the bottom line;
                // Wide style then adds 4, e.g. 6 becomes 3, stays 3, then 7. These assignments
                // change the attribute object returned by the draw info.
                lineAttrs.wide_line_bottom.width /= 2;
				lineAttrs.wide_line_bottom.width = Math.Max(lineAttrs.wide_line_bottom.width, (short)(2));
				if (lineAttrs.wide_line_bottom.style == MapEngine.LineStyle.Wide)
                    lineAttrs.wide_line_bottom.width += 4;
				lineAttrs.wide_line_centre.width /= 2;

                // Bottom is drawn before centre so the centre line lies on top of it.
                this.DrawLine(grp, xStart, yStart, xEnd, yEnd, lineAttrs.wide_line_bottom);
                this.DrawLine(grp, xStart, yStart, xEnd, yEnd, lineAttrs.wide_line_centre);

				yStart = iconPadding * 3;
				yEnd = iconPadding * 3;
				lineAttrs.narrow_line.width = 1;
                this.DrawLine(grp, xStart, yStart, xEnd, yEnd, lineAttrs.narrow_line);
            }
            else
            {
                int xStart = 3;
                int yStart = height / 2;
                // The single line ends one pixel further from the right edge than the double-line
                // rows do.
                int xEnd = width - 4;
                int yEnd = height / 2;
                this.DrawLine(grp, xStart, yStart, xEnd, yEnd, lineAttrs.narrow_line);
            }

            grp.Dispose();
            return bmpIcon;
        }


        private Bitmap DrawAreaIcon(int absLayNo, int width, int height)
        {
            MapEngine.AreaAttributes areaAttrs = mapsManager.DrawInfo.GetAreaAttributes(absLayNo);
            if (areaAttrs == null) return null;

            Brush brush = null;
            Bitmap texture = null;

            // Only Color, Texture and Combine fills produce a brush; texture fills need a
            // non-empty file name, and any other case leaves the brush null so no icon is
            // returned.
            switch (areaAttrs.fill_type)
            {
                case MapEngine.AreaFillType.Color:
                    brush = new SolidBrush(Color.FromArgb(areaAttrs.color.a, areaAttrs.color.r, areaAttrs.color.g, areaAttrs.color.b));
                    break;
            
                case MapEngine.AreaFillType.Texture:
                    if (areaAttrs.texture_file_name != null && areaAttrs.texture_file_name != "")
                    {
                        texture = new Bitmap(areaAttrs.texture_file_name);
                        // Color.Empty tells CorrectTextureBitmap not to recolour black pixels;
                        // only partially transparent pixels are made opaque.
                        CorrectTextureBitmap(width, height, Color.Empty, ref texture);
                        brush = new TextureBrush(texture, System.Drawing.Drawing2D.WrapMode.Tile);
                    }
                    break;

                case MapEngine.AreaFillType.Combine:
                    if (areaAttrs.texture_file_name != null && areaAttrs.texture_file_name != "")
                    {
                        texture = new Bitmap(areaAttrs.texture_file_name);
                        // For Combine fills, black texture pixels are replaced by the area colour,
                        // so the texture acts as a pattern over that colour.
                        CorrectTextureBitmap(width, height, Color.FromArgb(areaAttrs.color.a, areaAttrs.color.r, areaAttrs.color.g, areaAttrs.color.b), ref texture);
                        brush = new TextureBrush(texture, System.Drawing.Drawing2D.WrapMode.Tile);
                    }
                    break;
            }

            if (brush == null) return null;
            
            Bitmap bmpIcon = this.DrawBackgroundIcon(width, height);
            if (bmpIcon == null) return null;
            Graphics grp = Graphics.FromImage(bmpIcon);
            
            Rectangle rect = new Rectangle(2, 2, width - 4, height - 4);
            // The area fill is painted over the background fill in the same inset rectangle, so
            // transparent parts of the area brush show the default background.
            grp.FillRectangle(brush, rect);

            if (areaAttrs.borderStyle != MapEngine.LineStyle.None)
            {
                MapEngine.SingleLineAttributes attrib = new MapEngine.SingleLineAttributes();
                attrib.style = areaAttrs.borderStyle;
                attrib.width = 1;
                attrib.color = areaAttrs.fill_type == MapEngine.AreaFillType.Color ? new MapEngine.DrawingColor(64, 64, 64, 255) : areaAttrs.color;

                this.DrawLine(grp, 1, 1, width - 2, 1, attrib);
                this.DrawLine(grp, width - 2, 1, width - 2, height - 2, attrib);
                this.DrawLine(grp, width - 2, height - 2, 1, height - 2, attrib);
                this.DrawLine(grp, 1, height - 2, 1, 1, attrib);
            }
            
            grp.Dispose();
            return bmpIcon;
        }


        private Bitmap DrawPointIcon(int absLayNo, int width, int height)
        {
            MapEngine.PointAttributes pointAttrs = mapsManager.DrawInfo.GetPointAttributes(absLayNo);
            if (pointAttrs == null) return null;

            Bitmap texture = null;

            // The texture file must exist on disk; a point layer without a usable image gets no
            // icon.
            if (pointAttrs.texture_file_name != null  &&
                pointAttrs.texture_file_name.Length > 0 &&
                File.Exists(pointAttrs.texture_file_name))
            {
                texture = new Bitmap(pointAttrs.texture_file_name);
            }

            if (texture == null) return null;

            Bitmap bmpIcon = this.DrawBackgroundIcon(width, height);
            if (bmpIcon == null) return null;
            Graphics grp = Graphics.FromImage(bmpIcon);


            int drawX = 0, drawY = 0;
            // A texture that fits is centred, e.g. width 16 and texture width 10 give drawX 3; a
            // larger one is drawn from the top-left corner at full size and clipped by the bitmap.
            if (texture != null && texture.Width <= width && texture.Height <= height)
            {
                drawX = (width - texture.Width) / 2;
                drawY = (height - texture.Height) / 2;
            }

            if (texture != null)
                grp.DrawImage(texture, drawX, drawY, texture.Width, texture.Height);
            grp.Dispose();
            return bmpIcon;
        }


        /// <summary>
        /// POI points use the same image-based icon as ordinary points.
        /// </summary>
        private Bitmap DrawPOIPointIcon(int absLayNo, int width, int height)
        {
            return this.DrawPointIcon(absLayNo, width, height);
        }


        private void DrawLine(Graphics g, int xFrom, int yFrom, int xTo, int yTo, MapEngine.SingleLineAttributes lineAttr)
        {
            // Railroad lines ignore the colour and go to a separate alternating-segment drawer.
            if (lineAttr.style == MapEngine.LineStyle.RailRoad)
            {
                this.DrawRailroad(g, xFrom, yFrom, xTo, yTo, lineAttr.width);
                return;
            }

            Pen drawPen = new Pen(Color.FromArgb(lineAttr.color.a, lineAttr.color.r, lineAttr.color.g, lineAttr.color.b));

            switch (lineAttr.style)
            {
                case MapEngine.LineStyle.Solid: // Solid
                case MapEngine.LineStyle.Wide: // Arrows
                case MapEngine.LineStyle.DoubleDash:
                    // Wide and DoubleDash styles are drawn as plain solid lines of the given width
                    // in the icon.
                    drawPen.Width = (float)lineAttr.width;
                    drawPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                    break;

                case MapEngine.LineStyle.DashLine: // Dashed
                    drawPen.Width = (float)lineAttr.width;
                    drawPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                    // GDI+ measures dash and gap lengths in multiples of the pen width, so 4 and 4
                    // give equal dashes and gaps that grow with the width.
                    drawPen.DashPattern = new float[2] { 4f, 4f };
                    break;

                case MapEngine.LineStyle.DotLine: // Dotted
                    drawPen.Width = (float)lineAttr.width;
                    drawPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
                    break;

                case MapEngine.LineStyle.AdminOutLine: // Dashdotted
                    drawPen.Width = (float)lineAttr.width;
                    drawPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                    // The compound array gives pairs of start and end fractions across the pen
                    // width that are filled. At width 2 the two bands touch and form one solid
                    // stroke; at width 3 a gap opens between 0.33 and 0.66, and from width 4
                    // between 0.2 and 0.8, giving two thin parallel strokes. Width 1 stays a
                    // single dashed stroke.
                    if (lineAttr.width >= 2)
                    {
                        float[] patterns;
                        if (lineAttr.width == 2)
                        {
                            patterns = new float[4] { 0, 0.5f, 0.5f, 1 };
                        }
                        else if (lineAttr.width == 3)
                        {
                            patterns = new float[4] { 0, 0.33f, 0.66f, 1 };
                        }
                        else
                        {
                            patterns = new float[4] { 0, 0.2f, 0.8f, 1 };
                        }
                        drawPen.CompoundArray = patterns;
                    }
                    break;

                // Unknown styles fall back to a 1-pixel solid line, whatever width is set.
                default:
                    drawPen.Width = 1f;
                    drawPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                    break;
            }

            g.DrawLine(drawPen, xFrom, yFrom, xTo, yTo);
        }


        /// <summary>
        /// Splits the segment into pieces about 12 pixels long and draws them with two 4-pixel pens
        /// in turn, the second pen having a striped compound array.
        /// </summary>
        private void DrawRailroad(Graphics g, int xFrom, int yFrom, int xTo, int yTo, float width)
        {
            Pen penBlack = new Pen(Color.Black, 4f);
            Pen penWhite = new Pen(Color.Black, 4f);
            penWhite.CompoundArray = new float[] { 0, 0.25f, 0.75f, 1 };

            penWhite.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            penBlack.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;


            int dx = xTo - xFrom;
            int dy = yTo - yFrom;
            float len = (float)Math.Sqrt(dx * dx + dy * dy);
            float step = 12;

            bool isBlack = true;

            int i = 1;
            float xCurr = xFrom;
            float yCurr = yFrom;
            bool isFinished = false;

            while (!isFinished)
            {
                float xTmp, yTmp;
                // Each step moves i * 12 pixels along the direction from the start; the last piece
                // is clamped to the end point once x passes xTo. For a horizontal line from x 1 to
                // 30 (length 29), x goes 13, 25, then 37 is clamped to 30, giving three pieces.
                if (xTo > xFrom)
                {
                    xTmp = xFrom + i * step * dx / len;
                    yTmp = yFrom - i * step * dy / len;
                    if (xTmp > xTo)
                    {
                        xTmp = xTo;
                        isFinished = true;
                    }
                }
                else
                {
                    xTmp = xFrom + i * step * dx / len;
                    yTmp = yFrom + i * step * dy / len;
                    if (xTmp < xTo)
                    {
                        xTmp = xTo;
                        isFinished = true;
                    }
                }

                // This check also ends the loop when y leaves the range between the two end
                // points, clamping y to yTo.
                if (yTmp < Math.Min(yFrom, yTo) || yTmp > Math.Max(yFrom, yTo))
                {
                    yTmp = yTo;
                    isFinished = true;
                }

                Pen penTemp = isBlack ? penBlack : penWhite;

                g.DrawLine(penTemp, xCurr, yCurr, xTmp, yTmp);

                xCurr = xTmp;
                yCurr = yTmp;

                isBlack = !isBlack;
                i++;
            }
        }


        /// <summary>
        /// Changes the texture in place over its top-left region, clipped to the icon size, since
        /// only that part can appear inside the icon's tiling. When col is set, pure black pixels
        /// become col at full opacity. Otherwise, pixels with partial alpha become opaque. Fully
        /// transparent and fully opaque pixels that are not recoloured stay as they are.
        /// </summary>
        private void CorrectTextureBitmap(int iconWidth, int iconHeight, Color col, ref Bitmap texture)
        {
            int texWidth = Math.Min(texture.Width, iconWidth);
            int texHeight = Math.Min(texture.Height, iconHeight);
            for (int i = 0; i < texWidth; i++)
            {
                for (int j = 0; j < texHeight; j++)
                {
                    Color curPixel = texture.GetPixel(i, j);
                    if (col != Color.Empty && curPixel.R == 0 && curPixel.G == 0 && curPixel.B == 0)
                    {
                        texture.SetPixel(i, j, Color.FromArgb(255, col.R, col.G, col.B));
                    }
                    else if (curPixel.A < 255 && curPixel.A > 0)
                    {
                        texture.SetPixel(i, j, Color.FromArgb(255, curPixel.R, curPixel.G, curPixel.B));
                    }
                }
            }
        }
    }
}
