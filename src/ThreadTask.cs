/*
 * One piece of work for a ManagedThread: the function to run on the background thread, and the
 * function to call with the task's id when it has finished.
 */
namespace Puzzlez
{
    public class ThreadTask
    {
        ThreadTaskDelegate task;
        TaskFinishedDelegate taskFinished;
        int taskId;

        public ThreadTask(ThreadTaskDelegate task, TaskFinishedDelegate taskFinished)
        {
            this.task = task;
            this.taskFinished = taskFinished;
        }

        /// <summary>
        /// Given by the ManagedThread when the task is queued.
        /// </summary>
        public int TaskId
        {
            get { return taskId; }
            internal set { taskId = value; }
        }

        /// <summary>
        /// Runs the work, then tells the finished function.
        /// </summary>
        internal void Run()
        {
            task();
            if (taskFinished != null)
                taskFinished(taskId);
        }
    }
}
