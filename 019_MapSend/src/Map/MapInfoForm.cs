/*
 * Builds a read-only info dialog for one map. It picks a type icon from map_type and map_subtype,
 * fills a two-column list with the title/value pairs that Common.GetMapInfo returns, then shows a
 * logo scaled into the logo box. All of this runs in the constructor after InitializeComponent,
 * which must come first because it creates the controls used here.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using DevComponents.DotNetBar;

namespace MapSend.Map
{
    public partial class MapInfoForm : Office2007Form
    {
        public MapInfoForm(MapEngine.MapInfo mapInfo)
        {
            InitializeComponent();
            labelMapName.Text = mapInfo.map_name;
            // Types or subtypes not listed here leave pictureBox1 without an image. InternetData
            // reuses the topo icon.
            switch (mapInfo.map_type)
            {
                case MapEngine.MapType.Base:
                    pictureBox1.Image = MapSend.Properties.Resources.imageBaseMap;
                    break;
                case MapEngine.MapType.Detailed:
                    switch (mapInfo.map_subtype)
                    {
                        case MapEngine.MapSubtype.Marine:
                            pictureBox1.Image = MapSend.Properties.Resources.imageMarineChart;
                            break;
                        case MapEngine.MapSubtype.Routable:
                            pictureBox1.Image = MapSend.Properties.Resources.imageDetailedMap;
                            break;
                        case MapEngine.MapSubtype.Topo:
                        case MapEngine.MapSubtype.Other:
                            pictureBox1.Image = MapSend.Properties.Resources.imageTopoMap;
                            break;
                    }
                    break;
                case MapEngine.MapType.Raster:
                    pictureBox1.Image = MapSend.Properties.Resources.imageRasterMap;
                    break;
                case MapEngine.MapType.POI:
                    pictureBox1.Image = MapSend.Properties.Resources.imagePOIMap;
                    break;
                case MapEngine.MapType.InternetData:
                    pictureBox1.Image = MapSend.Properties.Resources.imageTopoMap;
                    break;
            }
            //生成地图列表信息
            List<string> lstTitle = new List<string>();
            List<string> lstInfo = new List<string>();
            string infofile = "";
            MapSend.Utils.Common.GetMapInfo(mapInfo, ref lstTitle, ref lstInfo, ref infofile);
            //显示地图列表信息
            int i;
            // lstInfo is read with the same index as lstTitle, so it needs at least as many
            // entries as lstTitle.
            for (i = 0; i < lstTitle.Count; i++)
            {
                ListViewItem lvi = new ListViewItem();
                lvi.Text = lstTitle[i];
                lvi.SubItems.Add(lstInfo[i]);
                listViewInfo.Items.Add(lvi);
            }
            // Resizing after all items are added fits each column to its widest cell.
            listViewInfo.Columns[0].AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
            listViewInfo.Columns[1].AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
            //设置地图Logo
            if(mapInfo.map_logo!=null)
            {
                SetLogo(mapInfo.map_logo);
            }
            // A provider logo found here is drawn after map_logo, so it replaces that image. Only
            // these two exact map_path strings match.
            string LogoPath=null;
            if (mapInfo.map_path == "DigitalGlobeDataProvider")
            {
                LogoPath = System.Windows.Forms.Application.StartupPath + @"\Media\DG_Logo.png";
            }
            if (mapInfo.map_path == "NationalGeographicDataProvider")
            {
                LogoPath = System.Windows.Forms.Application.StartupPath + @"\Media\NG_Logo.png";
            }
            if (LogoPath != null)
            {
                // Backslashes are swapped for the platform's directory separator before the file
                // is loaded.
                SetLogo(new Bitmap(LogoPath.Replace('\\', System.IO.Path.DirectorySeparatorChar)));
            }
        }

        /// <summary>
        /// Draws srcImage centred in a new bitmap the size of pictureBoxLogo and keeps its aspect
        /// ratio. It only shrinks images; one that already fits is drawn at its original size.
        /// </summary>
        private void SetLogo(Bitmap srcImage)
        {
            Bitmap image = new Bitmap(this.pictureBoxLogo.Width, this.pictureBoxLogo.Height);
            Graphics g = Graphics.FromImage(image);

            //设置高质量插值法   
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBilinear;

            Size original_size = srcImage.Size;
            Size final_size = image.Size;
            //大于显示宽高，进行等比缩小处理
            int width, height;
            // Scaling applies if either side exceeds the box.
            if (final_size.Width < original_size.Width || final_size.Height < original_size.Height)
            {
                double scale_x = (double)original_size.Width / (double)image.Size.Width;
                double scale_y = (double)original_size.Height / (double)image.Size.Height;
                // Dividing by the larger ratio makes both sides fit. Example: box 100x50, source
                // 400x100 gives scale_x 4 and scale_y 2, so the size is 100 by floor(100/4)=25.
                if (scale_x >= scale_y)
                {
                    width = final_size.Width;
                    height = (int)Math.Floor((double)original_size.Height / scale_x);
                }
                else
                {

                    width = (int)Math.Floor((double)original_size.Width / scale_y);
                    height = final_size.Height;
                }
            }
            else
            {
                width = original_size.Width;
                height = original_size.Height;
            }
            // Integer division centres the image. For the 100x25 example the offsets are
            // (100-100)/2=0 and (50-25)/2=12.
            System.Drawing.Rectangle rect = new System.Drawing.Rectangle((image.Width - width) / 2, (image.Height - height) / 2, width, height);
            g.DrawImage(srcImage, rect);
            this.pictureBoxLogo.Image = image;
        }
    }
}
