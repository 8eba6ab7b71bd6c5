/*
 * Holds the create-connection and test-connection flags of a location wizard, with value equality
 * restricted to the exact same type.
 */
using com.lorvatra.common.forms;

namespace com.lorvatra.aft.ui
{
public class LocationWizardState : WizardState
{
 public bool CreateConnection;
 public bool TestConnection;
 
 public LocationWizardState(bool theCreateConnection,bool theTestConnection) 
 {
  CreateConnection = theCreateConnection;
  TestConnection = theTestConnection;
 }

 public override bool Equals(object obj)
 {
  // If parameter is null return false.
  if (obj == null || !typeof(LocationWizardState).Equals(obj.GetType()))
  {
   return false;
  }

  LocationWizardState p = (LocationWizardState)obj;
  return (CreateConnection == p.CreateConnection) && (TestConnection == p.TestConnection) ;
 }

 public override int GetHashCode()
 {
  // The hash is a two-bit mask from 0 to 3. With only TestConnection set it is 1 << 1 = 2.
  return CreateConnection.GetHashCode() ^ (TestConnection.GetHashCode() << 1);
 }
}
}
