/*
 * A modal dialog that edits a job timeout in milliseconds, built like the attempts dialog but over
 * Int64. Load shows the constructor's value, key filtering admits only digits and Backspace, and
 * the set button sets DialogResult.OK only for a positive value. The caller then reads the result
 * through GetTimeOut, which parses the text once more.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;


namespace com.lorvatra.aft.ui
{
	public class TimeOutForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button SaveTimeOutBtn;
		private System.Windows.Forms.Button CancelBtn;
		private System.Windows.Forms.Label TimeOutLbl;
		private System.Windows.Forms.TextBox TimeOutTxt;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private long TimeOut;

		public TimeOutForm( long theTimeOut)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			TimeOut = theTimeOut;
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
			this.SaveTimeOutBtn = new System.Windows.Forms.Button();
			this.CancelBtn = new System.Windows.Forms.Button();
			this.TimeOutLbl = new System.Windows.Forms.Label();
			this.TimeOutTxt = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// SaveTimeOutBtn
			// 
			this.SaveTimeOutBtn.Location = new System.Drawing.Point(24, 72);
			this.SaveTimeOutBtn.Name = "SaveTimeOutBtn";
			this.SaveTimeOutBtn.Size = new System.Drawing.Size(104, 23);
			this.SaveTimeOutBtn.TabIndex = 0;
			this.SaveTimeOutBtn.Text = "Set Job Timeout";
			this.SaveTimeOutBtn.Click += new System.EventHandler(this.SaveTimeOutBtn_Click);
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
			// TimeOutLbl
			// 
			this.TimeOutLbl.Location = new System.Drawing.Point(24, 24);
			this.TimeOutLbl.Name = "TimeOutLbl";
			this.TimeOutLbl.Size = new System.Drawing.Size(144, 24);
			this.TimeOutLbl.TabIndex = 2;
			this.TimeOutLbl.Text = "Job Timeout (milliseconds)";
			// 
			// TimeOutTxt
			// 
			this.TimeOutTxt.Location = new System.Drawing.Point(160, 24);
			this.TimeOutTxt.MaxLength = 20;
			this.TimeOutTxt.Name = "TimeOutTxt";
			this.TimeOutTxt.TabIndex = 3;
			this.TimeOutTxt.Text = "";
			this.TimeOutTxt.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TimeOutTxt_KeyPress);
			// 
			// TimeOutForm
			// 
			this.AcceptButton = this.SaveTimeOutBtn;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.CancelBtn;
			this.ClientSize = new System.Drawing.Size(292, 126);
			this.Controls.Add(this.TimeOutTxt);
			this.Controls.Add(this.TimeOutLbl);
			this.Controls.Add(this.CancelBtn);
			this.Controls.Add(this.SaveTimeOutBtn);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.Name = "TimeOutForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Job Timeout";
			this.Load += new System.EventHandler(this.TimeOutForm_Load);
			this.ResumeLayout(false);

		}
		#endregion


		private void TimeOutForm_Load(object sender, System.EventArgs e)
		{
			TimeOutTxt.Text = TimeOut.ToString();
		}

		public long GetTimeOut()
		{
			// Throws when the text does not parse, so it belongs after an OK result.
			return Convert.ToInt64(TimeOutTxt.Text);
		}

		
		private bool ValidateForm()
		{
			try
			{
				// MaxLength 20 allows one digit more than Int64's maximum, 9223372036854775807. A
				// twenty-digit value therefore throws OverflowException and is reported by the
				// catch, just like empty text.
				if (Convert.ToInt64(TimeOutTxt.Text) <=0)
				{
					MessageBox.Show("Invalid job timeout.Please enter a valid job timeout value.","Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
					TimeOutTxt.Focus();
					return false;
				}
				
				Convert.ToInt64(TimeOutTxt.Text);
			}
			catch
			{
				MessageBox.Show("Invalid job timeout.Please enter a valid job timeout value.","Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
				TimeOutTxt.Focus();
				return false;
			}
			
			return true;
		}

		private void SaveTimeOutBtn_Click(object sender, System.EventArgs e)
		{
			if (ValidateForm())
			{
				// Only valid input sets OK and closes the dialog; otherwise it stays open with the
				// text box focused.
				this.DialogResult = DialogResult.OK;
			}	
		}

		private void CancelBtn_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		private void TimeOutTxt_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			//Check for a numerical 	
			if((e.KeyChar < '0' || e.KeyChar >'9') && (e.KeyChar != (char)8))
			{
				e.Handled = true;
			}
		}
	}
}
