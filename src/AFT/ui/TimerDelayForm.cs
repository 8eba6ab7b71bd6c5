/*
 * Modal dialog that lets the user edit a timer delay in milliseconds. The caller passes the
 * current delay to the constructor, the Load handler copies it into the text box, and after the
 * dialog closes with OK the caller reads the new value through GetTimerDelay. Keystrokes are
 * filtered to digits and backspace, and the save button keeps the dialog open until ValidateForm
 * accepts a positive integer.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.SqlClient;
using RentaRelLogger;
using com.lorvatra.aft.util;


namespace com.lorvatra.aft.ui
{
	public class TimerDelayForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button SaveTimerDelayBtn;
		private System.Windows.Forms.Button CancelBtn;
		private System.Windows.Forms.Label TimerDelayLbl;
		private System.Windows.Forms.TextBox TimerDelayTxt;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Starting delay from the caller, used only to fill the text box on load; the edited value
		/// is read back from the text box instead.
		/// </summary>
		private int TimerDelay;

		public TimerDelayForm( int theTimerDealy)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			TimerDelay = theTimerDealy;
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
			this.SaveTimerDelayBtn = new System.Windows.Forms.Button();
			this.CancelBtn = new System.Windows.Forms.Button();
			this.TimerDelayLbl = new System.Windows.Forms.Label();
			this.TimerDelayTxt = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// SaveTimerDelayBtn
			// 
			this.SaveTimerDelayBtn.Location = new System.Drawing.Point(24, 72);
			this.SaveTimerDelayBtn.Name = "SaveTimerDelayBtn";
			this.SaveTimerDelayBtn.Size = new System.Drawing.Size(104, 23);
			this.SaveTimerDelayBtn.TabIndex = 0;
			this.SaveTimerDelayBtn.Text = "Set Timer Delay";
			this.SaveTimerDelayBtn.Click += new System.EventHandler(this.SaveTimerDelayBtn_Click);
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
			// TimerDelayLbl
			// 
			this.TimerDelayLbl.Location = new System.Drawing.Point(24, 24);
			this.TimerDelayLbl.Name = "TimerDelayLbl";
			this.TimerDelayLbl.Size = new System.Drawing.Size(144, 24);
			this.TimerDelayLbl.TabIndex = 2;
			this.TimerDelayLbl.Text = "Timer Delay (milliseconds)";
			// 
			// TimerDelayTxt
			// 
			this.TimerDelayTxt.Location = new System.Drawing.Point(160, 24);
			this.TimerDelayTxt.MaxLength = 20;
			this.TimerDelayTxt.Name = "TimerDelayTxt";
			this.TimerDelayTxt.TabIndex = 3;
			this.TimerDelayTxt.Text = "";
			this.TimerDelayTxt.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TimerDelayTxt_KeyPress);
			// 
			// TimerDelayForm
			// 
			this.AcceptButton = this.SaveTimerDelayBtn;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.CancelBtn;
			this.ClientSize = new System.Drawing.Size(292, 126);
			this.Controls.Add(this.TimerDelayTxt);
			this.Controls.Add(this.TimerDelayLbl);
			this.Controls.Add(this.CancelBtn);
			this.Controls.Add(this.SaveTimerDelayBtn);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.Name = "TimerDelayForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Timer Delay";
			this.Load += new System.EventHandler(this.TimerDelayForm_Load);
			this.ResumeLayout(false);

		}
		#endregion


		private void TimerDelayForm_Load(object sender, System.EventArgs e)
		{
			TimerDelayTxt.Text = TimerDelay.ToString();
		}

		/// <summary>
		/// Parses the text box directly, so it throws on empty or non-numeric text; call it only
		/// after the dialog returned OK.
		/// </summary>
		public int GetTimerDelay()
		{
			return Convert.ToInt32(TimerDelayTxt.Text);
		}

		
		private bool ValidateForm()
		{
			try
			{
				// Empty text and values past Int32 range, such as 3000000000 (MaxLength allows 20
				// digits), throw and land in the catch; a parsed 0 is rejected here.
				if (Convert.ToInt32(TimerDelayTxt.Text) <=0)
				{
					MessageBox.Show("Invalid timer delay.Please enter a valid timer delay value.","Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
					TimerDelayTxt.Focus();
					return false;
				}
				
				Convert.ToInt32(TimerDelayTxt.Text);
			}
			catch
			{
				MessageBox.Show("Invalid timer delay.Please enter a valid timer delay value.","Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
				TimerDelayTxt.Focus();
				return false;
			}
			
			return true;
		}

		private void SaveTimerDelayBtn_Click(object sender, System.EventArgs e)
		{
			if (ValidateForm())
			{
				// Setting DialogResult on a modal form closes it; when validation fails the dialog
				// stays open for correction.
				this.DialogResult = DialogResult.OK;
			}	
		}

		private void CancelBtn_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		private void TimerDelayTxt_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			//Check for a numerical 	
			if((e.KeyChar < '0' || e.KeyChar >'9') && (e.KeyChar != (char)8))
			{
				// Character 8 is backspace, let through so digits can be deleted; every other
				// non-digit key is swallowed.
				e.Handled = true;
			}
		}
	}
}
