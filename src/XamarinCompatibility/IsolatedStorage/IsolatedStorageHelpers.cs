using System;
using System.IO;

namespace XamarinCompatibility.IsolatedStorage
{
	public static class IsolatedStorageHelpers
	{
        public static readonly char[] PathSeparatorChars = new char[] {':', ';'};
		public static readonly int DefaultBufferSize = 1024;
		
		// Equivalent of Environment.GetFolderPath (Android)
		public static string UnixGetFolderPath(Environment.SpecialFolder folder)
		{
            string data_dir = "/data/";

            // Unity gives us this really nice convenient data path, but it only goes down to the local level
            // On linux systems, it is inside a user directory, somewhere! So all we have to do is parse that out
            // And combine it with the personal directory once we've parsed that out as well
            string home_dir = UnityEngine.Application.persistentDataPath;
            // A path already under /data/data/ is used unchanged.
            if(home_dir.StartsWith("/data/data/"))
            {
                data_dir = home_dir;
            }
            else
            {
                // Keeps everything from the first "data" onward after "/data/". For example,
                // "/storage/emulated/0/Android/data/a.b/files" becomes "/data/data/a.b/files". If
                // "data" is absent, Substring(-1) throws.
                int index = home_dir.IndexOf("data");
                data_dir += home_dir.Substring(index);
            }

			// A non-empty XDG_DATA_HOME wins. Otherwise the path is data_dir/.local/share.
			string data_home     = Environment.GetEnvironmentVariable ("XDG_DATA_HOME");
			if (data_home == null || data_home == string.Empty){
				data_home = Path.Combine(data_dir, ".local");
				data_home = Path.Combine (data_home, "share");
			}
				
			string config_home    = Environment.GetEnvironmentVariable ("XDG_CONFIG_HOME");
			if (config_home == null || config_home == string.Empty){
                // Avoids appending .config twice.
                if(data_dir.EndsWith(".config"))
                {
                    config_home = data_dir;
                }
                else
                {
				    config_home  = Path.Combine (data_dir, ".config");
                }
			}

			switch (folder){
			case Environment.SpecialFolder.ApplicationData:
				// Created on first request, so callers can write immediately.
				if (!Directory.Exists (config_home))
					Directory.CreateDirectory (config_home);
				return config_home;
			
			case Environment.SpecialFolder.LocalApplicationData:
				if (!Directory.Exists (data_home))
					Directory.CreateDirectory (data_home);
				return data_home;
			
			case Environment.SpecialFolder.CommonApplicationData:
				// A fixed path, returned without creating or checking it.
				return "/usr/share";
			default:
				// Any other SpecialFolder value throws.
				throw new ArgumentException ("Invalid SpecialFolder");
			}
        }
	}
}
