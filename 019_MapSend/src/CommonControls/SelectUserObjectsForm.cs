using System;
using System.Collections.Generic;

using MapEngine;
using UserObjectsBase;

using Resources = MapSend.Properties.Resources;

namespace MapSend.CommonControls
{
	/// <summary>
	/// Dialog that picks user objects of the given kinds (e.g. the routes and tracks to save to a
	/// file), shown in a SelectUserObjectsControl.
	/// </summary>
	public partial class SelectUserObjectsForm : DevComponents.DotNetBar.Office2007Form
	{
		private SelectUserObjectsControl selectUserObjectsControl;

		#region Constructors

		/// <param name="userDataTypes">Kinds of objects offered; each gets a group in the tree.</param>
		public SelectUserObjectsForm(MapSendContext mapsendContext, List<UserDataType> userDataTypes)
		{
			InitializeComponent();
			Text = Resources.stringSelectObjectsFormExport;

			UserDataType objectGroups = 0;
			foreach (UserDataType type in userDataTypes)
				objectGroups |= type;

			selectUserObjectsControl = new SelectUserObjectsControl(mapsendContext, objectGroups);
			selectUserObjectsControl.Dock = System.Windows.Forms.DockStyle.Fill;
			selectUserObjectsControl.SelectedChanged += new EventHandler(selectUserObjectsControl_SelectedChanged);
			panelObjects.Controls.Add(selectUserObjectsControl);

			SetOKState();
		}

		#endregion

		#region Properties

		/// <summary>
		/// The kinds of the checked groups, OR-ed together (Route alone when only routes are
		/// chosen).
		/// </summary>
		public UserDataType SelectedResult
		{
			get { return selectUserObjectsControl.SelectedObjectsResult; }
		}

		/// <summary>
		/// The checked objects.
		/// </summary>
		public List<UserObject> SelectedObjects
		{
			get { return selectUserObjectsControl.SelectedObjects; }
		}

		#endregion

		#region Events

		private void selectUserObjectsControl_SelectedChanged(object sender, EventArgs e)
		{
			SetOKState();
		}

		#endregion

		/// <summary>
		/// OK needs at least one checked object.
		/// </summary>
		private void SetOKState()
		{
			buttonOK.Enabled = selectUserObjectsControl.SelectedObjects.Count > 0;
		}
	}
}
