/*
 * Static helpers for brightening colours and breaking text into lines.
 */
using UnityEngine;

[System.Serializable]
public class Utils {
	public static Color LightenColor (Color color) {
		// The sum is unclamped: grey 0.5 becomes 0.9 and alpha grows by 1.
		return color + new Color(0.4f, 0.4f, 0.4f, 1);
	}
	
	public static string WordWrap (string str, int lineLength)
	{
		if(str.Length <= lineLength)
			return str;
		
	  	var lines = new System.Collections.Generic.List<string>();

	  	// Breaks at the last space at or before lineLength and drops it, or cuts lineLength
	  	// characters when there is none. "hello big world" at 9 gives "hello big\nworld\n", while
	  	// input that already fits comes back unchanged with no newline.
	  	while (true) {
			if (str.Length <= lineLength) {
				lines.Add(str);
				break;
			}

			bool lineAdded = false;
			for (int i = lineLength ; i >= 0 ; i--) {
				if (str.Substring(i,1) == " ") {
					lines.Add(str.Substring(0,i));

					str = str.Substring(i+1);
					lineAdded = true;

					break;
				}
			}
			if (!lineAdded) {
				lines.Add(str.Substring(0,lineLength));
				str = str.Substring(lineLength);
			}
	  	}
	  
		string retVal = string.Empty;
		for (int i = 0 ; i < lines.Count ; i++) {
			retVal += lines[i] + "\n";
		}
		
	  	return retVal ;
	}
}
