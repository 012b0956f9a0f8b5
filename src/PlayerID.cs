/*
 * A player identity made of an id and a display name. The parameterless constructor loads the name
 * from encrypted prefs, or creates and saves "Player " plus a number from 100 to 998; playerID
 * stays unset there. ToStringFormat joins id and name with a newline, and the string constructor
 * splits them again.
 */
using UnityEngine;

public class PlayerID
{
	public string playerID;
	public string playerName;
	
	public PlayerID()
	{
		// Checks the plain PlayerPrefs key. A stored value that EncryptedPlayerPrefs cannot read
		// falls to the second branch and is replaced.
		if(!PlayerPrefs.HasKey("PlayerName"))
		{
			playerName = "Player " + Random.Range(100, 999);
			EncryptedPlayerPrefs.Prefs.SetString("PlayerName", playerName);
			EncryptedPlayerPrefs.Prefs.Save();
			return;
		}
		if(!EncryptedPlayerPrefs.Prefs.GetString("PlayerName", out playerName))
		{
			playerName = "Player " + Random.Range(100, 999);
			EncryptedPlayerPrefs.Prefs.SetString("PlayerName", playerName);
			EncryptedPlayerPrefs.Prefs.Save();
		}
	}
	
	public PlayerID(string stringFormat)
	{
		// Needs at least two lines, and the name must contain no newline.
		string[] lines = stringFormat.Split('\n');
		playerID = lines[0];
		playerName = lines[1];
	}
	
	public string ToStringFormat()
	{
		return playerID + "\n" + playerName;
	}
}
