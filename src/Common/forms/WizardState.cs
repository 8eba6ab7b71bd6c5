namespace com.lorvatra.common.forms
{
	/// <summary>
	/// Base of the state that a wizard keeps between its pages.
	/// </summary>
	public class WizardState
	{
	}
}
