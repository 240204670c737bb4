// Stand-in for the Windows API Code Pack taskbar (Microsoft.WindowsAPICodePack.Taskbar), which no
// package registry serves here and which needs the Windows shell taskbar. There is no taskbar
// button to show progress on, so the calls ExportPatientApp makes do nothing.
namespace Microsoft.WindowsAPICodePack.Taskbar
{
    public enum TaskbarProgressBarState
    {
        NoProgress = 0
    }

    public class TaskbarManager
    {
        private TaskbarManager() { }

        public static TaskbarManager Instance { get; } = new TaskbarManager();

        public void SetProgressState(TaskbarProgressBarState state) { }

        public void SetProgressValue(int currentValue, int maximumValue) { }
    }
}
