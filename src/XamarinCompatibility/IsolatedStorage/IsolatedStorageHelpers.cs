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
			string config     = Environment.GetEnvironmentVariable ("XDG_DATA_HOME");
			if (config == null || config == string.Empty){
				config = Path.Combine(data_dir, ".local");
				config = Path.Combine (config, "share");
			}
				
			string desktop    = Environment.GetEnvironmentVariable ("XDG_CONFIG_HOME");
			if (desktop == null || desktop == string.Empty){
                // Avoids appending .config twice.
                if(data_dir.EndsWith(".config"))
                {
                    desktop = data_dir;
                }
                else
                {
				    desktop  = Path.Combine (data_dir, ".config");
                }
			}

			switch (folder){
			case Environment.SpecialFolder.ApplicationData:
				// Created on first request, so callers can write immediately.
				if (!Directory.Exists (desktop))
					Directory.CreateDirectory (desktop);
				return desktop;
			
			case Environment.SpecialFolder.LocalApplicationData:
				if (!Directory.Exists (config))
					Directory.CreateDirectory (config);
				return config;
			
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
