using com.lorvatra.common.forms;

namespace com.lorvatra.aft.ui
{
public class ConnectionWizardState : WizardState
{
 public bool TestConnection;
 
 public ConnectionWizardState(bool theTestConnection) 
 {
  TestConnection = theTestConnection;
 }

 public override bool Equals(object obj)
 {
  // If parameter is null return false.
  if (obj == null || !typeof(ConnectionWizardState).Equals(GetType()))
  {
   return false;
  }

  return true;
 }

 public override int GetHashCode()
 {
  return base.GetHashCode ();
 }
}
}
