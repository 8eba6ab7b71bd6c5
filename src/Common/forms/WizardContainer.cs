/*
 * Hosts the pages of a Wizard in one fixed dialog and passes each button click to the wizard,
 * which decides the next page. The constructor registers itself with the wizard and shows the
 * initial page. Back and Next show whatever page the wizard returns, and stay put on null or an
 * ArgumentException. Finish ends the dialog with OK. Any other close, through Cancel or the title
 * bar, calls CancelClicked from the Closing handler.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace com.lorvatra.common.forms
{
	/// <summary>
	/// Dialog that shows the pages of a Wizard above Back / Next / Finish / Cancel buttons.
	/// </summary>
	public class WizardContainer : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel FormPanel;
		private System.Windows.Forms.Button BackBtn;
		private System.Windows.Forms.Button NextBtn;
		private System.Windows.Forms.Button FinishBtn;
		private System.Windows.Forms.Button CancelBtn;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private Wizard CurrentWizard;
		private WizardForm CurrentForm;
		/// <summary>
		/// Pages already scaled once; without this list, going Back to a page would scale it again.
		/// </summary>
		private ArrayList ScaledForms = new ArrayList();

		public WizardContainer(Wizard theWizard)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			CurrentWizard = theWizard;
			CurrentWizard.SetWizardContainer(this);
			ShowWizardForm(CurrentWizard.GetInitialForm());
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
			this.FormPanel = new System.Windows.Forms.Panel();
			this.BackBtn = new System.Windows.Forms.Button();
			this.NextBtn = new System.Windows.Forms.Button();
			this.FinishBtn = new System.Windows.Forms.Button();
			this.CancelBtn = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// FormPanel
			// 
			this.FormPanel.Location = new System.Drawing.Point(8, 8);
			this.FormPanel.Name = "FormPanel";
			this.FormPanel.Size = new System.Drawing.Size(584, 456);
			this.FormPanel.TabIndex = 0;
			// 
			// BackBtn
			// 
			this.BackBtn.Location = new System.Drawing.Point(248, 472);
			this.BackBtn.Name = "BackBtn";
			this.BackBtn.Size = new System.Drawing.Size(80, 23);
			this.BackBtn.TabIndex = 1;
			this.BackBtn.Text = "< &Back";
			this.BackBtn.Click += new System.EventHandler(this.BackBtn_Click);
			// 
			// NextBtn
			// 
			this.NextBtn.Location = new System.Drawing.Point(336, 472);
			this.NextBtn.Name = "NextBtn";
			this.NextBtn.Size = new System.Drawing.Size(80, 23);
			this.NextBtn.TabIndex = 2;
			this.NextBtn.Text = "&Next >";
			this.NextBtn.Click += new System.EventHandler(this.NextBtn_Click);
			// 
			// FinishBtn
			// 
			this.FinishBtn.Location = new System.Drawing.Point(424, 472);
			this.FinishBtn.Name = "FinishBtn";
			this.FinishBtn.Size = new System.Drawing.Size(80, 23);
			this.FinishBtn.TabIndex = 3;
			this.FinishBtn.Text = "&Finish";
			this.FinishBtn.Click += new System.EventHandler(this.FinishBtn_Click);
			// 
			// CancelBtn
			// 
			this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CancelBtn.Location = new System.Drawing.Point(512, 472);
			this.CancelBtn.Name = "CancelBtn";
			this.CancelBtn.Size = new System.Drawing.Size(80, 23);
			this.CancelBtn.TabIndex = 4;
			this.CancelBtn.Text = "Cancel";
			// 
			// WizardContainer
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.CancelBtn;
			this.ClientSize = new System.Drawing.Size(600, 504);
			this.Controls.Add(this.CancelBtn);
			this.Controls.Add(this.FinishBtn);
			this.Controls.Add(this.NextBtn);
			this.Controls.Add(this.BackBtn);
			this.Controls.Add(this.FormPanel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "WizardContainer";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Closing += new System.ComponentModel.CancelEventHandler(this.WizardContainer_Closing);
			this.ResumeLayout(false);

		}
		#endregion

		private void ShowWizardForm(WizardForm wizardForm)
		{
			FormPanel.Controls.Clear();
			CurrentForm = wizardForm;
			if(!ScaledForms.Contains(wizardForm))
			{
				ScaledForms.Add(wizardForm);
				// the dialog scaled itself and its first page to its font when it loaded: a later page gets the same scale
				if(Created)
				{
					((Control)wizardForm).Scale(new System.Drawing.SizeF(FormPanel.Width / 584f, FormPanel.Height / 456f));
				}
			}
			FormPanel.Controls.Add((Control)CurrentForm);
			RedrawForm();
		}

		public void RedrawForm()
		{
			// The wizard's array must hold at least four entries. Because this method is public,
			// the wizard can refresh the buttons and title after its own state changes.
			bool[] buttonState = CurrentWizard.GetButtonStateFor(CurrentForm);
			BackBtn.Enabled = buttonState[0];
			NextBtn.Enabled = buttonState[1];
			FinishBtn.Enabled = buttonState[2];
			CancelBtn.Enabled = buttonState[3];
			this.Text = CurrentForm.GetTitle();
		}

		public void ShowErrorMessage(string message)
		{
			MessageBox.Show(message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		private void BackBtn_Click(object sender, System.EventArgs e)
		{
			try
			{
				WizardForm wizardForm = CurrentWizard.BackClicked(CurrentForm);
				if(wizardForm != null)
				{
					ShowWizardForm(wizardForm);
				}
			}
			catch(ArgumentException)
			{
			}
		}

		private void NextBtn_Click(object sender, System.EventArgs e)
		{
			try
			{
				WizardForm wizardForm = CurrentWizard.NextClicked(CurrentForm);
				if(wizardForm != null)
				{
					ShowWizardForm(wizardForm);
				}
			}
			catch(ArgumentException)
			{
			}
		}

		private void FinishBtn_Click(object sender, System.EventArgs e)
		{
			try
			{
				CurrentWizard.FinishClicked(CurrentForm);
				// Setting DialogResult on a modal form closes it; the Closing handler then sees OK
				// and skips CancelClicked. The page that FinishClicked returns is not used.
				this.DialogResult = DialogResult.OK;
			}
			catch(ArgumentException)
			{
			}
		}

		private void WizardContainer_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if(this.DialogResult != DialogResult.OK)
			{
				CurrentWizard.CancelClicked(CurrentForm);
				this.DialogResult = DialogResult.Cancel;
			}
		}
	}
}
