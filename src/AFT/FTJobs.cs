/*
 * Declares a contract, with no implementation here, for listing, looking up by name, adding,
 * saving and deleting jobs, locations and connections, and for reading and writing the archive,
 * duplicates, timer delay, timeout and attempt-count settings.
 */
using System.Collections.Generic;
using System.Collections;
using com.lorvatra.common.files;
namespace com.lorvatra.aft
{
    public interface FTJobs { // Interface exposed to UI
        //FT Jobs
        IList GetJobs();
        IList GetLocations();
        IList GetConnections();
        void SaveJob(FTJob job);
        void SaveLocation(Location location);
        void SaveConnection(Connection connection);
        void SaveArchive(Archive archive);
        void SaveDuplicates(Duplicates duplicates);
        void SaveTimerDelay(int timerDelay);
        /// <summary>
        /// Timeout is a long, while timer delay and attempt count are ints; each Save has a
        /// matching Get below.
        /// </summary>
        void SaveTimeOut(long timeout);
        void SaveNoOfAttempts(int noOfAttempts);
        int GetTimerDelay();
        long GetTimeOut();
        int GetNoOfAttempts();
        void DeleteJob(FTJob job);
        void DeleteLocation(Location location);
        void DeleteConnection(Connection connection);
        bool CheckLocationRedundancy(Location location);
        bool CheckConnectionRedundancy(Connection connection);
        /// <summary>
        /// Returns a string rather than the bool that the two checks above return.
        /// </summary>
        string CheckArchiveDuplicateLoc(Location location);
        void AddJob(FTJob job);
        void AddLocation(Location location);
        void AddConnection(Connection connection);
        FTJob GetJob(string jobName);
        Location GetLocation(string locationName);
        Connection GetConnection(string connectionName);
        Archive GetArchive();
        Duplicates GetDuplicates();

    }
}
