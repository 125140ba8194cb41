/*
 * Deletes a fixed configuration subfolder, including its contents, from the current user's Start
 * menu Programs folder.
 */
using System;
using System.IO;
using System.Windows.Forms;
namespace 卸载.模块
{
    public class StartFolder
    {
        public void UninstallModules()
        {

        }
        public void RemoveFiles()
        {
            string programsFolder = Environment.GetFolderPath(Environment.SpecialFolder.Programs);
            string fileFolder = programsFolder + @"\XINJE\PELTAROConfig";
            // If the folder is missing, this throws DirectoryNotFoundException, which is not
            // caught here.
            Directory.Delete(fileFolder, true);
        }
    }
}
