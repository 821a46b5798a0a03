/*
 * Wraps a native coordinate-system object held as a raw pointer. MinZoom and MaxZoom read and
 * write its minimum and maximum altitude fields directly, GetNativeObject hands out that same
 * pointer, and both disposal paths run the class's dispose routine.
 */
using System;

namespace MapEngine
{
	public partial class ManagedCoordSystem : IDisposable
	{
        public unsafe double MinZoom
        {
            set { m_coord_system->min_alt = value; }
            get { return m_coord_system->min_alt; }
        }

		public unsafe double MaxZoom
		{
			set { m_coord_system->max_alt = value; }
			get { return m_coord_system->max_alt; }
		}

		public event MapPositionChangedEventHandler MapPositionChanged;

		private System.Windows.Forms.Timer m_timer;
        private unsafe CoordinateSystemBase* m_coord_system;
        private MapEngine2 m_map_engine;

		#region Internal use

		/// <summary>
		/// Returns the raw pointer itself, not a copy, so writes through it change the same
		/// altitudes that MinZoom and MaxZoom expose.
		/// </summary>
		public unsafe CoordinateSystemBase* GetNativeObject()
        {
            return m_coord_system;
        }

		#endregion

		
        #region IDisposable Members

        protected virtual void Dispose(bool isDisposing)
		{
			if (isDisposing)
			{
				dispose();
			}
			else
			{  
				try
				{
					dispose();
				}
				finally { }
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		#endregion
	 
	}
}
