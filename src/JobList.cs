/*
 * Groups the jobs that produce one output. It takes Target from the first job, records the count
 * once, and starts as Waiting with no active job. An empty list throws at jobs[0], and later
 * changes to the list do not update CountJobs.
 */
using System.Collections.Generic;

namespace MP4.tool
{

    public class JobList
        {
        public List<Job> Jobs 
        { 
            get; 
            private set; 
        }
        public string Target
        {
            get;
            private set;
        }
        public int CountJobs
        {
            get;
            private set;
        }
        public int CountJobActive
        {
            get;
            set;
        }
        public JobStatus Status
        {
            get;
            set;
        }

        public JobList(List<Job> jobs)
        {
            Jobs = jobs;
            CountJobs = jobs.Count;
            Target = jobs[0].Target;
            Status = JobStatus.Waiting;
            CountJobActive = 0;
        }
    }
}
