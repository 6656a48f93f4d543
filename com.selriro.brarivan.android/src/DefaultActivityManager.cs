/*
 * Fakes a process list for code that asks the platform which processes are running:
 * getRunningAppProcesses always reports exactly one process, with ID 1 and the name passed to the
 * constructor.
 */
using android.app;
using android.os;

namespace com.selriro.brarivan.android
{
    public class DefaultActivityManager : ActivityManager 
    { 
        private string fakedProcessName;

        public DefaultActivityManager(string processname) 
        {
            fakedProcessName = processname;
        }

        public override ActivityManager.RunningAppProcessInfo[] getRunningAppProcesses() 
        {
            // This sets the shared static Process.currentProcessId as a side effect, so later
            // reads of it also see 1, even outside this method.
            Process.currentProcessId = 1;
            
            var aprocinfo = new ActivityManager.RunningAppProcessInfo( Process.currentProcessId, fakedProcessName);
            return new ActivityManager.RunningAppProcessInfo[] { aprocinfo};
        }
    }
}
