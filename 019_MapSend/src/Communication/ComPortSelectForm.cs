using System;
using System.IO.Ports;
using System.Windows.Forms;

namespace MapSend.Communication
{
	/// <summary>
	/// Dialog for selecting COM-port
	/// </summary>
	public partial class ComPortSelectForm : DevComponents.DotNetBar.Office2007Form
	{
		public ComPortSelectForm()
		{
			InitializeComponent();

			labelX1.Text = Properties.Resources.stringGPSSelectCOMPort;

			// Add fixed serial ports
			string[] ports = SerialPort.GetPortNames();
			foreach (string port in ports)
				comboBoxPorts.Items.Add(port);

			// Auto select the first port
			if (ports.Length > 0)
				comboBoxPorts.SelectedIndex = 0;
		}

		/// <summary>
		/// get the selected port
		/// </summary>
		public string SelectedPort
		{
			// Stays null until OK is pressed; Cancel closes the dialog without setting it.
			get
			{
				return selectedPort;
			}
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			// With no ports found nothing is selected, so OK stores null here.
			selectedPort = comboBoxPorts.SelectedItem as string;
			Close();
		}

		private string selectedPort;
	}
}
