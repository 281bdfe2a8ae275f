using UnityEngine;
using System.Collections;

[System.Serializable]
public class OpenVideosAndroid : MonoBehaviour
{
	public string nextScene;
	public bool applicationSplit = true;
	
	public IEnumerator Start () {
		if (GooglePlayDownloader.RunningOnAndroid() && applicationSplit)
		{
			string expPath = GooglePlayDownloader.GetExpansionFilePath();
			// An empty expansion path means external storage is unavailable, so the download
			// cannot run.
			if (string.IsNullOrEmpty(expPath))
			{
				// GUI.Label only draws inside OnGUI, so this call from Start shows nothing.
				GUI.Label(new Rect(10, 10, 200, 10), "External Storage Not Available, and is required for Fractal.");
				yield break;
			}
			
			string mainPath = GooglePlayDownloader.GetMainOBBPath(expPath);
			if (string.IsNullOrEmpty(mainPath))
				GooglePlayDownloader.FetchOBB();    // this kicks off the download
			
			// wait until the download has been completed
			while (string.IsNullOrEmpty(mainPath))
			{
				yield return new WaitForSeconds(1.0f);      // just check every second

				// this just checks to see if the archive has been downloaded
				mainPath = GooglePlayDownloader.GetMainOBBPath(expPath);
			}
		}
		
		// Non-Android builds, or applicationSplit false, load the next scene immediately.
		Application.LoadLevel(nextScene);
	}
	
	public void Update () {
		
	}
}
