// Stand-in for CertificateManager.exe, the separate Certificate Manager program that
// ConnectionForm's "Certificate Manager" link starts; the real program can't be had here.
using System;
using System.Windows.Forms;

namespace CertificateManager
{
	public class CertificateManagerForm : Form
	{
		public CertificateManagerForm()
		{
			Label label = new Label();
			label.Dock = DockStyle.Fill;
			label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			label.Text = "Stand-in for the Certificate Manager.\nThe real program is not part of this build.";
			Controls.Add(label);
			ClientSize = new System.Drawing.Size(360, 120);
			Text = "Certificate Manager";
		}

		[STAThread]
		static void Main()
		{
			Application.Run(new CertificateManagerForm());
		}
	}
}
