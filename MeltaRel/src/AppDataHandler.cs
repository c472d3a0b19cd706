/*
 * Keeps the saved session (user name, display name, session id and tuid) as JSON in a file in a
 * DNA folder under the user's application data folder, so it can be read back, replaced or removed
 * later. The constructor sets the shared folder path and creates the folder. The read, save and
 * delete methods build the file path from that folder and log failures instead of throwing.
 */
using System;

using System.IO;

namespace MeltaRel
{
    internal class AppDataHandler
    {
        /// <summary>
        /// Static and set only in the constructor, so an instance must be created before any method
        /// builds a path from it.
        /// </summary>
        private static string appDataPath;
        private static String cacheFilename = "DNAsession.cfg";
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        
        public AppDataHandler()
        {
            // Creating the folder here means later writes of the cache file always have a folder
            // to go into.
            appDataPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
            appDataPath = Path.Combine(appDataPath, "DNA");
            if (!Directory.Exists(appDataPath))
            {
                Directory.CreateDirectory(appDataPath);
            }
        }

        public JSONSessionAppData GetJsessionInfo()
        {
            String cachePath = Path.Combine(appDataPath, cacheFilename);
            // A missing file and a file that cannot be read or parsed both give null, so callers
            // treat null as no saved session.
            if (!File.Exists(cachePath))
            {
                return null;
            }
            try
            {
                string text = File.ReadAllText(cachePath);
                return JSONFunctions.DeserializeJSon<JSONSessionAppData>(text);
            } catch (Exception e)
            {
                log.Info("unable to get extract app data", e);
                return null;
            }
            
        }

        public Boolean SaveSessionInfo(String username, String name, String jsession, String dnaTuid)
        {
            JSONSessionAppData jsessionInfo = new JSONSessionAppData(username, name, jsession, dnaTuid);
            String cachePath = Path.Combine(appDataPath, cacheFilename);
            // Any earlier file is replaced whole; a serialize or write failure is logged and
            // reported as false.
            try
            {
                String convert = JSONFunctions.SerializeJSon(jsessionInfo);
                File.WriteAllText(cachePath, convert);
            } catch (Exception e)
            {
                log.Error("unable to get JSON app data", e);
                return false;
            }
            return true;
        }

        public void DeleteSessionInfo()
        {
            String cachePath = Path.Combine(appDataPath, cacheFilename);
            try
            {
                // File.Delete does not throw when the file is absent, so the catch only sees
                // errors such as access failures, which are logged and swallowed.
                File.Delete(cachePath);
            } catch (Exception e)
            {
                log.Error("cound not delete session info file", e);
            }
        }
    }
}
