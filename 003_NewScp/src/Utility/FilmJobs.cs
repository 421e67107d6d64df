namespace NewScp.Utility
{
    /// <summary>
    /// SyncRoot is the lock filmJobList holds, so the engines' threads change the film list one
    /// at a time.
    /// </summary>
    public static class FilmJobs
    {
        public static readonly object SyncRoot = new object();
    }
}
