using System.Collections.Generic;
using UnityEngine;

namespace GFramework
{
    /// <summary>
    /// Runs callbacks on the frame loop: first after a delay, then again every interval for as long as
    /// the callback returns true. Times are in milliseconds of game time. The scheduler ticks itself
    /// from an object of its own in the scene, made when the first job is added.
    /// </summary>
    public class JobScheduler
    {
        public delegate bool JobCallback(object param);

        private class Job
        {
            public JobCallback callback;
            public float nextTime;
            public float interval;
            public object param;
        }

        private class Ticker : MonoBehaviour
        {
            public JobScheduler scheduler;

            void Update()
            {
                scheduler.Tick();
            }
        }

        private List<Job> jobs = new List<Job>();
        private Ticker ticker;

        public void AddJob(string name, JobCallback callback, int delay, int interval, object param)
        {
            jobs.Add(new Job { callback = callback, nextTime = Time.realtimeSinceStartup + delay / 1000f, interval = interval / 1000f, param = param });
            if (!ticker)
            {
                ticker = new GameObject("JobScheduler").AddComponent<Ticker>();
                ticker.scheduler = this;
            }
        }

        private void Tick()
        {
            foreach (Job job in jobs.ToArray())
            {
                if (Time.realtimeSinceStartup < job.nextTime)
                {
                    continue;
                }
                if (job.callback(job.param))
                {
                    job.nextTime += job.interval;
                }
                else
                {
                    jobs.Remove(job);
                }
            }
        }
    }
}
