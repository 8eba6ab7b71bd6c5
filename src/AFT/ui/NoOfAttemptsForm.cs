/*
 * A modal dialog that edits a maximum number of attempts. Load shows the value passed to the
 * constructor, key filtering lets only digits and Backspace in, and the set button sets
 * DialogResult.OK only when the text parses to a positive Int32. After OK the caller reads the new
 * value with GetNoOfAttempts, which parses the text again.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;


namespace com.lorvatra.aft.ui
{
	public class NoOfAttemptsForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button SaveNoOfAttemptsBtn;
		private System.Windows.Forms.Button CancelBtn;
		private System.Windows.Forms.Label NoOfAttemptsLbl;
		private System.Windows.Forms.TextBox NoOfAttemptsTxt;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private int NoOfAttempts;

		public NoOfAttemptsForm( int theNoOfAttempts)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			NoOfAttempts = theNoOfAttempts;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SaveNoOfAttemptsBtn = new System.Windows.Forms.Button();
			this.CancelBtn = new System.Windows.Forms.Button();
			this.NoOfAttemptsLbl = new System.Windows.Forms.Label();
			this.NoOfAttemptsTxt = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// SaveNoOfAttemptsBtn
			// 
			this.SaveNoOfAttemptsBtn.Location = new System.Drawing.Point(24, 72);
			this.SaveNoOfAttemptsBtn.Name = "SaveNoOfAttemptsBtn";
			this.SaveNoOfAttemptsBtn.Size = new System.Drawing.Size(104, 23);
			this.SaveNoOfAttemptsBtn.TabIndex = 0;
			this.SaveNoOfAttemptsBtn.Text = "Set Max Attempts";
			this.SaveNoOfAttemptsBtn.Click += new System.EventHandler(this.SaveNoOfAttemptsBtn_Click);
			// 
			// CancelBtn
			// 
			this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CancelBtn.Location = new System.Drawing.Point(152, 72);
			this.CancelBtn.Name = "CancelBtn";
			this.CancelBtn.Size = new System.Drawing.Size(96, 23);
			this.CancelBtn.TabIndex = 1;
			this.CancelBtn.Text = "Cancel";
			this.CancelBtn.Click += new System.EventHandler(this.CancelBtn_Click);
			// 
			// NoOfAttemptsLbl
			// 
			this.NoOfAttemptsLbl.Location = new System.Drawing.Point(24, 24);
			this.NoOfAttemptsLbl.Name = "NoOfAttemptsLbl";
			this.NoOfAttemptsLbl.Size = new System.Drawing.Size(144, 24);
			this.NoOfAttemptsLbl.TabIndex = 2;
			this.NoOfAttemptsLbl.Text = "Max No. of Attempts";
			// 
			// NoOfAttemptsTxt
			// 
			this.NoOfAttemptsTxt.Location = new System.Drawing.Point(160, 24);
			this.NoOfAttemptsTxt.MaxLength = 20;
			this.NoOfAttemptsTxt.Name = "NoOfAttemptsTxt";
			this.NoOfAttemptsTxt.TabIndex = 3;
			this.NoOfAttemptsTxt.Text = "";
			this.NoOfAttemptsTxt.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.NoOfAttemptsTxt_KeyPress);
			// 
			// NoOfAttemptsForm
			// 
			this.AcceptButton = this.SaveNoOfAttemptsBtn;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.CancelBtn;
			this.ClientSize = new System.Drawing.Size(292, 126);
			this.Controls.Add(this.NoOfAttemptsTxt);
			this.Controls.Add(this.NoOfAttemptsLbl);
			this.Controls.Add(this.CancelBtn);
			this.Controls.Add(this.SaveNoOfAttemptsBtn);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.Name = "NoOfAttemptsForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Max No. of Attempts";
			this.Load += new System.EventHandler(this.NoOfAttemptsForm_Load);
			this.ResumeLayout(false);

		}
		#endregion


		private void NoOfAttemptsForm_Load(object sender, System.EventArgs e)
		{
			NoOfAttemptsTxt.Text = NoOfAttempts.ToString();
		}

		public int GetNoOfAttempts()
		{
			// Throws on text that does not parse, so it is meant to be read after the dialog
			// closed with OK.
			return Convert.ToInt32(NoOfAttemptsTxt.Text);
		}

		
		private bool ValidateForm()
		{
			try
			{
				// Zero is rejected here. Empty text throws FormatException, and values above
				// 2147483647, such as 3000000000, throw OverflowException; both reach the catch
				// and get the same message.
				if (Convert.ToInt32(NoOfAttemptsTxt.Text) <=0)
				{
					MessageBox.Show("Invalid number of attempts.Please enter a valid number of attempts.","Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
					NoOfAttemptsTxt.Focus();
					return false;
				}
				
				Convert.ToInt32(NoOfAttemptsTxt.Text);
			}
			catch
			{
				MessageBox.Show("Invalid number of attempts.Please enter a valid number of attempts.","Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
				NoOfAttemptsTxt.Focus();
				return false;
			}
			
			return true;
		}

		private void SaveNoOfAttemptsBtn_Click(object sender, System.EventArgs e)
		{
			if (ValidateForm())
			{
				// Setting DialogResult closes the modal dialog; on invalid input it stays open
				// with focus on the text box.
				this.DialogResult = DialogResult.OK;
			}	
		}

		private void CancelBtn_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		private void NoOfAttemptsTxt_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			//Check for a numerical 	
			if((e.KeyChar < '0' || e.KeyChar >'9') && (e.KeyChar != (char)8))
			{
				e.Handled = true;
			}
		}
	}
}
