namespace NewScp.Utility
{
    /// <summary>
    /// Schedule is the lock filmJobList holds, so the engines' threads change the film list one
    /// at a time.
    /// </summary>
    public static class NewRpl
    {
        public static readonly object Schedule = new object();
    }
}
