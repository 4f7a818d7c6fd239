/*
 * Runs ThreadTasks on a ManagedThread and checks that they run one at a time in adding order, each
 * followed by its finished function with the task's id. It also checks that Kill, whether called
 * from a finished function or from another thread, lets queued or running work finish and returns
 * without waiting.
 */
using System.Collections.Generic;
using System.Threading;
using Puzzlez;
using Xunit;

namespace Puzzlez.Tests
{
    public class ManagedThreadTests
    {
        [Fact]
        public void RunsTasksInOrderAndFinishesQueuedWorkAfterKillFromACallback()
        {
            ManagedThread thread = new ManagedThread(5);
            List<string> log = new List<string>();
            ManualResetEventSlim done = new ManualResetEventSlim();

            // The 50 ms sleep leaves time to queue the other tasks while the first runs. Ids count
            // up from 0 in adding order.
            thread.AddTask(new ThreadTask(() => { Thread.Sleep(50); log.Add("first"); }, id => log.Add("finished " + id)));
            // As ScreenManager does, the second task's finished function kills the thread.
            thread.AddTask(new ThreadTask(() => log.Add("second"), id => { log.Add("finished " + id); thread.Kill(); }));
            thread.AddTask(new ThreadTask(() => log.Add("third"), id => done.Set()));

            Assert.True(done.Wait(5000));
            Assert.Equal(new[] { "first", "finished 0", "second", "finished 1", "third" }, log);
        }

        [Fact]
        public void KillFromAnotherThreadLetsTheRunningTaskFinishAndNeverWaits()
        {
            // A game screen's UnloadContent kills the thread while the possible-words task runs.
            ManagedThread thread = new ManagedThread(3);
            ManualResetEventSlim started = new ManualResetEventSlim();
            ManualResetEventSlim release = new ManualResetEventSlim();
            ManualResetEventSlim finished = new ManualResetEventSlim();

            thread.AddTask(new ThreadTask(() => { started.Set(); release.Wait(); }, id => finished.Set()));
            Assert.True(started.Wait(5000));
            // release is set only after Kill returns, so Kill coming back while the task is still
            // blocked shows it does not wait for the task.
            thread.Kill();
            release.Set();

            Assert.True(finished.Wait(5000));
        }
    }
}
