/*
 * Tracks six flags for a job wizard: whether to create a source location and connection, whether
 * to create a destination location and connection, and whether to test each side. Equality holds
 * only for the exact same type with all six flags matching.
 */
using com.lorvatra.common.forms;

namespace com.lorvatra.aft.ui
{
public class JobWizardState : WizardState
{
 public bool CreateSourceLocation;
 public bool CreateSourceConnection;
 public bool CreateDestinationLocation;
 public bool CreateDestinationConnection;
 public bool TestSourceConnection;
 public bool TestDestConnection;

 public JobWizardState(bool theCreateSourceLocation,bool theCreateSourceConnection,
  bool theCreateDestinationLocation,bool theCreateDestinationConnection,
  bool theTestSourceConnection,bool theTestDestConnection)
 {
  CreateSourceLocation = theCreateSourceLocation;
  CreateSourceConnection =theCreateSourceConnection;
  CreateDestinationLocation = theCreateDestinationLocation;
  CreateDestinationConnection = theCreateDestinationConnection;
  TestSourceConnection = theTestSourceConnection;
  TestDestConnection = theTestDestConnection;
 }
 public override bool Equals(object obj)
 {
  // If parameter is null return false.
  if (obj == null || !typeof(JobWizardState).Equals(obj.GetType()))
  {
   return false;
  }

  JobWizardState p = (JobWizardState)obj;
  return (CreateSourceLocation == p.CreateSourceLocation) && (CreateSourceConnection == p.CreateSourceConnection) &&
   (CreateDestinationLocation == p.CreateDestinationLocation) && (CreateDestinationConnection == p.CreateDestinationConnection)
   && (TestSourceConnection == p.TestSourceConnection) && (TestDestConnection == p.TestDestConnection);
 }

 public override int GetHashCode()
 {
  // Each flag's 0 or 1 hash occupies its own bit, 0 through 5, so the hash is a mask from 0 to 63.
  // With CreateSourceLocation and TestDestConnection set it is 1 ^ 32 = 33, and equal states
  // always hash alike.
  return CreateSourceLocation.GetHashCode() ^ (CreateSourceConnection.GetHashCode() << 1) ^ (CreateDestinationLocation.GetHashCode() << 2)
   ^ (CreateDestinationConnection.GetHashCode() << 3) ^ (TestSourceConnection.GetHashCode() << 4) ^ (TestDestConnection.GetHashCode() << 5);
 }
}
}
