// Stand-in for the database aggregator contract (several project databases served as one).
using System.Collections.Generic;

namespace LightscapeDbAggregator.Aggregator
{
    public interface IDbAggregator
    {
        int MAX_SERVER_KEYS { get; }
        string GetCurrentResourceViewer { get; }
        string GetMasterDBName();
        Dictionary<string, string> GetAllDatabases();
        List<string> CheckForDuplicates();
        void SetCurrentDataServerFromLevelName(string levelName);
    }
}
