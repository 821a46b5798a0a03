/*
 * Keeps the vector map display settings in a native VectorMapOptions block that this object
 * allocates and owns, and exposes its fields as properties. The constructor builds the block and
 * then calls Load. Dispose calls Save, which writes the current values into MapSession.xml in the
 * data folder, and then frees the block. The properties dereference the pointer without a check,
 * so they can only be used between construction and Dispose.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using System.IO;

namespace MapEngine
{
    public partial class MapDisplayOptions : IDisposable
    {
        /// <summary>
        /// Owned native block; it is null once DisposeVectorMapOptions has run.
        /// </summary>
        private unsafe VectorMapOptions* m_vector_map_options;

        public unsafe MapDisplayOptions()
        {
            // A 4-byte block is requested first and then constructed in place, so a failure in
            // either step can be told apart from the other.
            VectorMapOptions* allocated = (VectorMapOptions*)Module1.@new(4u);
            VectorMapOptions* constructed;
            bool is_constructed = false;
            try
            {
                // When no memory was returned, the constructor call is skipped and the field ends
                // up null.
                if (allocated != null)
                {
                    constructed = Module1.VectorMapOptionsConstruct(allocated);
                }
                else
                {
                    constructed = null;
                }
                // This is set only after construction returns, so an exception from
                // VectorMapOptionsConstruct leaves it false.
                is_constructed = true;
            }
            finally
            {
                // Construction threw, so the raw block is released here and does not leak; the
                // exception still propagates after this.
                if (!is_constructed)
                {
                    Module1.delete(allocated);
                }
            }
            m_vector_map_options = constructed;
            // Load runs after the field is assigned, because it needs the constructed block.
            Load();
        }

        #region IDisposable Members...

        /// <summary>
        /// Both dispose paths end here; the null check makes a second call a no-op, and it also
        /// skips Save when there is nothing to save.
        /// </summary>
        private unsafe void DisposeVectorMapOptions()
        {
            if (m_vector_map_options == null)
                return;
            // Save must come before delete, because it reads fields from the block.
            Save();
            Module1.delete(m_vector_map_options);
            m_vector_map_options = null;
        }

        private void DestroyOptions()
        {
            DisposeVectorMapOptions();
        }

        #endregion

        #region Properties MapGridVisible, IsolinesVisible
        public unsafe VectorMapOptions* VectorOptions
        {
            get
            {
                return m_vector_map_options;
            }
        }

        public unsafe bool MapGridVisible
        {
            get { return m_vector_map_options->map_grid_visible; }
            set { m_vector_map_options->map_grid_visible = value; }
        }

        public unsafe bool IsolinesVisible
        {
            get { return m_vector_map_options->isolines_visible; }
            set { m_vector_map_options->isolines_visible = value; }
        }

        /// <summary>
        /// This value is not held in the native block; it goes straight through Module1 and is not
        /// among the values Save writes.
        /// </summary>
        public double LodMultiplier
        {
            get { return Module1.GetLODMultiplier(); }
            set { Module1.SetLODMultiplier(value); }
        }

        /// <summary>
        /// Setting either watermark flag to true clears the other, so at most one is on; setting
        /// false leaves the other unchanged. For example, with DG on, setting ShowNGWatermarks =
        /// true gives NG on and DG off.
        /// </summary>
        public unsafe bool ShowDGWatermarks
        {
            set 
            { 
                m_vector_map_options->show_dg_watermarks = value;
                if (value)
                {
                    m_vector_map_options->show_ng_watermarks = false;
                }
            }
            get
            {
                return m_vector_map_options->show_dg_watermarks;
            }
        }

        public unsafe bool ShowNGWatermarks
        {
            set
            {
                m_vector_map_options->show_ng_watermarks = value;

                if (value)
                {
                    m_vector_map_options->show_dg_watermarks = false;
                }
            }
            get
            {
                return m_vector_map_options->show_ng_watermarks;
            }

        }

        #endregion

        /// <summary>
        /// The existing file is loaded first, so elements this method does not touch, such as the
        /// UserOptions section written by UserDisplayOptions, are kept when the document is saved
        /// back.
        /// </summary>
        private unsafe void Save()
        {

            XmlDocument session_doc = new XmlDocument();
            // The file name is appended with no separator, so DataFolder has to end in one.
            string map_session_filename = MapEngine2.DataFolder + @"MapSession.xml";
            XmlNode map_session;
            if (File.Exists(map_session_filename))
            {
                session_doc.Load(map_session_filename);
                map_session = session_doc.DocumentElement;
            }
            else
            {
                //create new map session XML file
                session_doc.AppendChild(session_doc.CreateXmlDeclaration("1.0", "UTF-8", null));
                map_session = session_doc.AppendChild(session_doc.CreateElement("MapSession"));
            }

            // Produces the path MapSession/MapDisplayOptions/MapOptions, with one child element
            // per saved value.
            XmlNode map_display_options = Module1.GetOrCreateXmlElement(session_doc, map_session, "MapDisplayOptions");
            XmlNode map_options = Module1.GetOrCreateXmlElement(session_doc, map_display_options, "MapOptions");
            XmlNode map_grid_visible = Module1.GetOrCreateXmlElement(session_doc, map_options, "MapGridVisible");
            // bool.ToString writes "True" or "False".
            map_grid_visible.InnerText = m_vector_map_options->map_grid_visible.ToString();
            XmlNode isolines_visible = Module1.GetOrCreateXmlElement(session_doc, map_options, "IsolinesVisible");
            isolines_visible.InnerText = m_vector_map_options->isolines_visible.ToString();
            XmlNode map_vert_exagg = Module1.GetOrCreateXmlElement(session_doc, map_options, "VerticalExaggeration");
            // The elevation axis and color map come from Module1, not from the block, but they are
            // saved alongside its fields.
            map_vert_exagg.InnerText = Module1.GetElevationAxis().ToString();
            XmlNode map_color_map = Module1.GetOrCreateXmlElement(session_doc, map_options, "ColorMap");
            map_color_map.InnerText = Module1.GetColorMap().ToString();
            session_doc.Save(map_session_filename);

        }

        /// <summary>
        /// Both branches reach DisposeVectorMapOptions, so the block is saved and freed whether
        /// disposing is true or false.
        /// </summary>
        protected virtual void Dispose(bool isDisposing)
        {
            if (isDisposing)
            {
                DestroyOptions();
            }
            else
            {
                DisposeVectorMapOptions();
            }
        }

        public void Dispose()
        {
            Dispose(true);

            GC.SuppressFinalize(this);
        }
    }
}
