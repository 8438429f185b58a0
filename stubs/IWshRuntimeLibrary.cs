// Stand-in for the Windows Script Host COM interop (IWshRuntimeLibrary), used by Desktop.CreateShortCut.
// There is no COM under Mono: these types only let Desktop compile; nothing here makes a shortcut.
namespace IWshRuntimeLibrary
{
    public interface IWshShortcut
    {
        string TargetPath { get; set; }
        string Arguments { get; set; }
        string Description { get; set; }
        string WorkingDirectory { get; set; }
        int WindowStyle { get; set; }
        void Save();
    }

    public interface WshShell
    {
        object CreateShortcut(string PathLink);
    }
}
