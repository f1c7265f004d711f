/*
 * Passes share requests from Unity scripts to a native function linked into the iOS app, and only
 * logs the call when running in the macOS editor.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class SharePluginiOS
{
	[System.Runtime.InteropServices.DllImport("__Internal", EntryPoint = "_share")]  
	private static extern int _share(int type, string text, string img_path, string url_path);
	
	public SharePluginiOS ()
	{
		
	}
	
	public static int share(int type, string text, string img_path, string url_path)
	{
		// Only the macOS editor is skipped, where the call returns 0; every other platform,
		// including non-iOS ones, reaches the native call.
		if(Application.platform == RuntimePlatform.OSXEditor)
		{
			Debug.Log("call _share():" + type);
			return 0;
		}
		
		return _share(type,text,img_path,url_path);
	}
}
