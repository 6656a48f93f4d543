/*
 * Abstract process lister whose subclasses return an array of running processes, each paired with
 * its process id and name as read-only fields.
 */
using System;

namespace android.app
{
    public abstract class ActivityManager
    {
        public abstract ActivityManager.RunningAppProcessInfo[] getRunningAppProcesses();


        public class RunningAppProcessInfo
        {
            public readonly int pid;
            public readonly String processName;

            public RunningAppProcessInfo(int pid, String processName)
            {
                this.pid = pid;
                this.processName = processName;
            }

        }
    }
}
