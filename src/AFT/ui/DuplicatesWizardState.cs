/*
 * Carries the create-location, create-connection and test flags for a duplicates wizard, compared
 * by value and only against objects of exactly this type.
 */
using com.lorvatra.common.forms;

namespace com.lorvatra.aft.ui
{
 public class DuplicatesWizardState : WizardState
 {
  public bool CreateLocation;
  public bool CreateConnection;
  public bool TestDuplicatesConnection;
 
  public DuplicatesWizardState(bool theCreateLocation,bool theCreateConnection,bool theTestDuplicatesConnection)
  {
   CreateLocation       = theCreateLocation;
   CreateConnection     = theCreateConnection;
   TestDuplicatesConnection = theTestDuplicatesConnection;
  }
  public override bool Equals(object obj)
  {
   // If parameter is null return false.
   if (obj == null || !typeof(DuplicatesWizardState).Equals(obj.GetType()))
   {
    return false;
   }

   DuplicatesWizardState p = (DuplicatesWizardState)obj;
   return  (CreateLocation == p.CreateLocation) && (CreateConnection == p.CreateConnection) && (TestDuplicatesConnection == p.TestDuplicatesConnection);
  }

  public override int GetHashCode()
  {
   // Each flag's 0 or 1 hash is shifted into its own bit, giving a value from 0 to 7. With only
   // CreateConnection set the hash is 1 << 1 = 2.
   return CreateLocation.GetHashCode() ^ (CreateConnection.GetHashCode() << 1) ^ (TestDuplicatesConnection.GetHashCode() << 2);
  }
 }
}
