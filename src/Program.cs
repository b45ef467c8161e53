using System;
using System.IO;
using Microsoft.Win32;
namespace Civil3DCleaner
{
    class Program
    {
        static void Main (string[] args){
            //User data associated with each Civil 3D version is located in the following locations
            // ex: %INSTDIR%StandardMaterialsVer = C:\ProgramData\Autodesk\C3D 2020\enu\Standard Materials Library\Standard Materials
            // %INSTDIR%Sheets\Content Accelerator\AVIndex = C:\Users\<User Name>\AppData\Local\Autodesk\C3D 2020\enu\Civil Content Accelerator\AVIndex
            //User data is saved here : \AppData\Roaming\Autodesk\C3D 2020
            //and here: \AppData\Local\Autodesk\C3D 2020
            string user_appdata_path = Directory.GetParent(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)).FullName;
            // The user folder is the parent of the roaming AppData folder, so
            // C:\Users\X\AppData\Roaming becomes C:\Users\X\AppData and both Local and Roaming
            // paths hang off it.
            string user_appdata_local_path = user_appdata_path + "\\Local\\Autodesk\\C3D 2020";
            string user_appdata_Roaming_path = user_appdata_path + "\\Roaming\\Autodesk\\C3D 2020";
            
            // The registry settings are stored in HKEY_CURRENT_USER\Software\Autodesk\AutoCAD\R23.1\
            string registrykeylocation = "Software\\Autodesk\\AutoCAD\\R23.1\\";
            string registrySettingsKey = "ACAD-3000:409";

            // Each step runs even if an earlier one failed, and the return values are ignored.
            DeleteFolder(user_appdata_local_path);
            DeleteFolder(user_appdata_Roaming_path);
            DeleteRegistryKey(registrykeylocation, registrySettingsKey);
        }


        // Deletes the folder and it's sub folders, contents
        static bool DeleteFolder(string folderpath)
        {
            bool returnvalue = false;
            try
            {
                DirectoryInfo dirinfo = new DirectoryInfo(folderpath);
                // A missing folder throws and is reported like any other error.
                dirinfo.Delete(true);
                returnvalue = true;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                // Waits for Enter so the error stays visible before the console closes.
                Console.ReadLine();
            }
           return returnvalue;
        }

        //Deletes the registry key and children
        static bool DeleteRegistryKey(string keylocation, string keyToDelete)
        {
            bool returnvalue = false;
            // Forces the 64-bit view so a 32-bit build still reaches the 64-bit hive.
            RegistryKey reg = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, RegistryView.Registry64);
            // Write access is needed for DeleteSubKeyTree; a missing key gives null and nothing is
            // deleted.
            RegistryKey softwarekey = reg.OpenSubKey(keylocation, true);
            if (softwarekey != null)
            {
                string[] subkeyname = softwarekey.GetSubKeyNames();
                foreach (string subkey in subkeyname)
                {
                    // Matching names first avoids an exception when the key is absent; the
                    // comparison ignores case, as registry names do.
                    if (string.Equals(subkey, keyToDelete, StringComparison.OrdinalIgnoreCase))
                    {
                        //Deletes everything within the key location. 
                        try
                        {
                            softwarekey.DeleteSubKeyTree(subkey);
                            returnvalue = true;
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine(ex.Message);
                            Console.ReadLine();
                        }
                    }
                }
            }
            return returnvalue;
        }
    }
}
