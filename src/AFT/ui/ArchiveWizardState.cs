/*
 * Holds the three archive-wizard flags with value equality: two states are equal only if both are
 * exactly this type and all flags match.
 */
using System;
using com.lorvatra.common.forms;

namespace com.lorvatra.aft.ui
{
public class ArchiveWizardState : WizardState
{
 public bool CreateLocation;
 public bool CreateConnection;
 public bool TestArchiveConnection;
 
 public ArchiveWizardState(bool theCreateLocation,bool theCreateConnection,bool theTestArchiveConnection)
 {
  CreateLocation = theCreateLocation;
  CreateConnection =theCreateConnection;
  TestArchiveConnection = theTestArchiveConnection;
 }
 public override bool Equals(object obj)
 {
  // If parameter is null return false.
  if (obj == null || !typeof(ArchiveWizardState).Equals(obj.GetType()))
  {
   return false;
  }

  ArchiveWizardState p = (ArchiveWizardState)obj;
  return (CreateLocation == p.CreateLocation) && (CreateConnection == p.CreateConnection) && (TestArchiveConnection == p.TestArchiveConnection);
 }

 public override int GetHashCode()
 {
  // A bool hashes to 1 or 0, so each flag takes its own bit. With CreateLocation and
  // TestArchiveConnection true the hash is 1 ^ 4 = 5.
  return CreateLocation.GetHashCode() ^ (CreateConnection.GetHashCode() << 1) ^ (TestArchiveConnection.GetHashCode() << 2);
 }
}
}
