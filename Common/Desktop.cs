/*
 * Creates and deletes a shortcut with a fixed file name on the current user's desktop that points
 * at the running executable. Both methods build the same path from the desktop folder and the name
 * set in the constructor.
 */
using System;
using IWshRuntimeLibrary;
using System.Windows.Forms;

namespace Common
{
    public class Desktop
    {
        private readonly string shortcutFile;

        public void CreateShortCut()
        {
            string path = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            Type t = Type.GetTypeFromCLSID(new Guid("72C24DD5-D70A-438B-8A42-98424B88AFB8"));
            WshShell sh = (WshShell)Activator.CreateInstance(t);
            // The shortcut is only written to disk when Save is called after its properties are
            // set.
            IWshShortcut shortCut = (IWshShortcut)sh.CreateShortcut((path + "\\" + shortcutFile));
            shortCut.TargetPath = Application.ExecutablePath;
            shortCut.Arguments = "";
            shortCut.Description = "CMS Products";
            shortCut.WorkingDirectory = Application.StartupPath;
            shortCut.WindowStyle = 1;
            shortCut.Save();
        }
        public void RemoveShortCut()
        {
            // Get the desktop path
            string shortCutPath = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            // File.Delete does not throw when the file is absent, so calling this without a prior
            // create is harmless.
            System.IO.File.Delete(shortCutPath + "\\" + shortcutFile);
        }

        public Desktop()
        {
            shortcutFile = "Test.lnk";
        }

    }

}
