using System;
using System.IO;
using System.Reflection;
using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;

namespace GarteVia {
    [RunInstaller(true)]
    public class LanrirexInstall : Installer {
        private IContainer components;

        protected override void Dispose(bool disposing) {
            if (disposing && this.components != null) {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
        }

        public LanrirexInstall() {
            this.InitializeComponent();
        }

        public override void Install(IDictionary stateSaver) {
            base.Install(stateSaver);
            string assemblyPath = Assembly.GetExecutingAssembly().Location;
            string[] assemblyPathParts = assemblyPath.Split(new char[] { '\\' });
            // FileMode.Create overwrites an existing shortcut, so a repeat install replaces it
            // rather than failing.
            StreamWriter streamWriter = new StreamWriter(File.Open(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory) + "\\青禾直销会员管理系统.url", FileMode.Create, FileAccess.Write));
            streamWriter.WriteLine("[InternetShortcut]");
            streamWriter.WriteLine("URL=http://localhost/" + assemblyPathParts[assemblyPathParts.Length - 2]);
            // The icon path is the assembly's directory, everything before the last backslash,
            // followed by img\logo.ico.
            streamWriter.WriteLine("IconFile=" + assemblyPath.Substring(0, assemblyPath.LastIndexOf("\\")) + "\\img\\logo.ico");
            streamWriter.WriteLine("IconIndex=0");
            streamWriter.Flush();
            streamWriter.Close();
            // The start menu shared by all users.
            string folderPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonPrograms);
            string[] folderPathParts = folderPath.Split(new char[] { '\\' });
            string menuFolder = "";
            // Rejoining the parts yields the same path ending in a backslash, so the subfolder
            // name can be appended directly.
            foreach(string part in folderPathParts){
                menuFolder = menuFolder + part + "\\";
            }

            menuFolder += "青禾工作室\\";
            bool flag = !Directory.Exists(menuFolder);
            if (flag) {
                Directory.CreateDirectory(menuFolder);
            }

            StreamWriter streamWriter2 = new StreamWriter(File.Open(menuFolder + "青禾直销会员管理系统.url", FileMode.Create, FileAccess.Write));
            streamWriter2.WriteLine("[InternetShortcut]");
            streamWriter2.WriteLine("URL=http://localhost/" + assemblyPathParts[assemblyPathParts.Length - 2]);
            streamWriter2.WriteLine("IconFile=" + assemblyPath.Substring(0, assemblyPath.LastIndexOf("\\")) + "\\img\\logo.ico");
            streamWriter2.WriteLine("IconIndex=0");
            streamWriter2.Flush();
            streamWriter2.Close();
        }

        public override void Uninstall(IDictionary savedState) {
            base.Uninstall(savedState);
        }
    }
}
