namespace com.lorvatra.common.forms
{
	/// <summary>
	/// A page of a wizard: a UserControl that WizardContainer shows.
	/// </summary>
	public interface WizardForm
	{
		void SetTitle(string theTitle);
		string GetTitle();
		bool ValidateForm();
	}
}
