/*
 * Wraps the single connection-test flag with value equality that requires the exact same type. The
 * hash is 1 when the flag is set and 0 otherwise.
 */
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
  if (obj == null || !typeof(ConnectionWizardState).Equals(obj.GetType()))
  {
   return false;
  }

  ConnectionWizardState p = (ConnectionWizardState)obj;
  return TestConnection == p.TestConnection;
 }

 public override int GetHashCode()
 {
  return TestConnection.GetHashCode();
 }
}
}
