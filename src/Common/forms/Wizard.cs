namespace com.lorvatra.common.forms
{
	/// <summary>
	/// A wizard: tells WizardContainer which page to show and which buttons to enable.
	/// The Clicked methods throw ArgumentException to keep the current page.
	/// </summary>
	public interface Wizard
	{
		WizardState GetState();
		WizardState GetInitialState();
		WizardForm GetInitialForm();
		WizardForm NextClicked(WizardForm wizardForm);
		WizardForm BackClicked(WizardForm wizardForm);
		WizardForm FinishClicked(WizardForm wizardForm);
		WizardForm CancelClicked(WizardForm wizardForm);
		// 0 -- backBtn, 1 -- nextBtn, 2 -- FinishBtn, 3 -- CancelBtn
		bool[] GetButtonStateFor(WizardForm wizardForm);
		void SetWizardContainer(WizardContainer theWizardContainer);
	}
}
