namespace Puzzlez
{
    /// <summary>
    /// Signature for functions that can be run on a background thread.
    /// </summary>
    public delegate void ThreadTaskDelegate();

    /// <summary>
    /// Signature for functions that may be called when a backgorund thread finishes running.
    /// </summary>
    /// <param name="taskId">Identifies the task that finished.</param>
    public delegate void TaskFinishedDelegate( int taskId );
}
