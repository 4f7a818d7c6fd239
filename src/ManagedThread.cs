/*
 * A background thread that runs queued tasks one at a time, in the order they were added. The
 * first AddTask starts the thread. Kill lets the queued work finish and then ends the thread; it
 * never waits for it, so a task's own finished function may call it. KillImmediately drops the
 * work that has not started.
 */
using System.Collections.Generic;
using System.Threading;

namespace Puzzlez
{
    public class ManagedThread
    {
        /// <summary>
        /// The console's hardware thread for this work; it has no meaning here.
        /// </summary>
        int hardwareThread;
        Queue<ThreadTask> tasks = new Queue<ThreadTask>();
        Thread thread;
        bool killed = false;
        int nextTaskId = 0;

        public ManagedThread(int hardwareThread)
        {
            this.hardwareThread = hardwareThread;
        }

        public void AddTask(ThreadTask task)
        {
            lock (tasks)
            {
                task.TaskId = nextTaskId++;
                tasks.Enqueue(task);
                if (thread == null || !thread.IsAlive)
                {
                    killed = false;
                    thread = new Thread(RunTasks);
                    thread.IsBackground = true;
                    thread.Start();
                }
                Monitor.Pulse(tasks);
            }
        }

        /// <summary>
        /// Ends the thread once the queued tasks have run.
        /// </summary>
        public void Kill()
        {
            lock (tasks)
            {
                killed = true;
                Monitor.Pulse(tasks);
            }
        }

        /// <summary>
        /// Ends the thread after the task that is running, if any; the rest are not run.
        /// </summary>
        public void KillImmediately()
        {
            lock (tasks)
            {
                tasks.Clear();
                killed = true;
                Monitor.Pulse(tasks);
            }
        }

        void RunTasks()
        {
            while (true)
            {
                ThreadTask task;
                lock (tasks)
                {
                    while (tasks.Count == 0)
                    {
                        if (killed)
                            return;
                        Monitor.Wait(tasks);
                    }
                    task = tasks.Dequeue();
                }
                task.Run();
            }
        }
    }
}
