namespace track.infrastructure.data.Repositories
{
    /// <summary>
    /// Queues the generic repository's data changes for the cloud server when sending is on.
    /// </summary>
    public interface IRepositoryCloudSyncWriter
    {
        void EnqueueIfEnabled(string sql, object parameters, bool sendToCloud, string connectionString);
    }
}
