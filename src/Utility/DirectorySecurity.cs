using System;
using System.IO;

namespace BelriMex.Utility
{
    public class DirectorySecurity
    {
      
        private static string m_DirectoryPath;
        public static string DirectoryPath
        {
            get
            {
                try
                {
                    if (!String.IsNullOrEmpty(m_DirectoryPath))
                        return m_DirectoryPath;
  
                    m_DirectoryPath = General.GetMyDirectory();

                    if (HasWriteAccessToFolder(m_DirectoryPath))
                        return m_DirectoryPath;

                    //Last resort, we will just put it in the APPLICATION DATA folder if we cannot write to it
                    m_DirectoryPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\BelriMex Inc";
                    
                    if (Directory.Exists(m_DirectoryPath))
                        return m_DirectoryPath;

                    //WHEW!!! Finally if this isn't here, we will just make it.
                    Directory.CreateDirectory(m_DirectoryPath);
                    return m_DirectoryPath;
                }
                catch
                {
                    return General.GetMyDirectory();
                }
                
            }
        }

        static bool HasWriteAccessToFolder(string folderPath)
        {
            string filePath = folderPath + @"\test.txt";
            bool success = false;
            try
            {
                using (FileStream fs = new FileStream(filePath, FileMode.Create))
                {
                    using (TextWriter tw = new StreamWriter(fs))
                    {
                        tw.WriteLine("Testing User access");
                        success = true;
                    }
                }
                //Remove the test file again.
                try
                {
                    File.Delete(filePath);
                }
                catch
                {
                    return success == true; //The delete did not work, but we know we have access to the directory.
                }
                return success == true;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
        }
    }
}
