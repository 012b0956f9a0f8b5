/*
 * Holds the player's unlocks, coins, score and power-hit counts, and stores each change through
 * EncryptedPlayerPrefs followed by PlayerPrefs.Save. Load fills the object from saved data. Each
 * Buy_ method sets its flag and stores a string equal to its key. Changes to the power-hit counts
 * stay in memory until SavePowerBallData runs, while coin and score changes are saved at once.
 */
using UnityEngine;

public class Purchases
{
	public bool hasAllBalls;
	public bool hasMultiplayer;
	public bool hasAllPlayerGrounds;
	public bool hasMarkerFacility;
	public bool hasRemovedIAd;
	public bool hasFullVersion;
	public int NumberOfPowerHit_FastBall;
	public int NumberOfPowerHit_SwingBall;
	public int Coins;
	public int Score;

	public void AddScore(int s)
	{
		Score += s;
		// The running total is saved after every add, not the amount added.
		EncryptedPlayerPrefs.Prefs.SetInt("Score", Score);
		PlayerPrefs.Save();
	}
	public void Load()
	{
		// Load sets these four flags true without reading them; hasAllBalls and hasFullVersion
		// keep their prior values. Coins, score and power hits are read back as saved.
		hasMultiplayer		=	true;
		hasAllPlayerGrounds	=	true;
		hasMarkerFacility	=	true;
		hasRemovedIAd		=	true;
		EncryptedPlayerPrefs.Prefs.GetInt("Coins", out Coins);
		EncryptedPlayerPrefs.Prefs.GetInt("Score", out Score);
		GetFastBalls();
		GetSwingBalls();
	}
	public void GetFastBalls()
	{
		// The presence check goes to PlayerPrefs directly under the same key name. A missing key
		// grants the starting 5, and a key that fails to read gives 0.
		if(!PlayerPrefs.HasKey("NumberOfPowerHit_FastBall"))
		{
			NumberOfPowerHit_FastBall	=	5;
			return;
		}
		if(!EncryptedPlayerPrefs.Prefs.GetInt("NumberOfPowerHit_FastBall", out NumberOfPowerHit_FastBall))
		{
			NumberOfPowerHit_FastBall	=	0;
		}
	}
	public void GetSwingBalls()
	{
		if(!PlayerPrefs.HasKey("NumberOfPowerHit_SwingBall"))
		{
			NumberOfPowerHit_SwingBall	=	5;
			return;
		}
		if(!EncryptedPlayerPrefs.Prefs.GetInt("NumberOfPowerHit_SwingBall", out NumberOfPowerHit_SwingBall))
		{
			NumberOfPowerHit_SwingBall	=	0;
		}
	}
	/// <summary>
	/// Nothing stops the total going below zero if more is deducted than is held.
	/// </summary>
	public void DeductCoins(int _coins)
	{
		Coins	=	Coins-_coins;
		SaveCoins();
	}
	public void AddCoins(int _coins)
	{
		Coins	=	Coins+_coins;
		SaveCoins();
	}
	public void SaveCoins()
	{
		EncryptedPlayerPrefs.Prefs.SetInt("Coins", Coins);
		PlayerPrefs.Save();
	}
	public void SavePowerBallData()
	{
		// Writes both power-hit counts and then the coins in one save.
		EncryptedPlayerPrefs.Prefs.SetInt("NumberOfPowerHit_FastBall", NumberOfPowerHit_FastBall);
		EncryptedPlayerPrefs.Prefs.SetInt("NumberOfPowerHit_SwingBall", NumberOfPowerHit_SwingBall);
		SaveCoins();
		PlayerPrefs.Save();
	}
	public void Buy_hasMultiplayer()
	{
		hasMultiplayer	=	true;
		EncryptedPlayerPrefs.Prefs.SetString("hasMultiplayer", "hasMultiplayer");
		PlayerPrefs.Save();
	}
	public void Buy_hasAllPlayerGrounds()
	{
		hasAllPlayerGrounds	=	true;
		EncryptedPlayerPrefs.Prefs.SetString("hasAllPlayerGrounds", "hasAllPlayerGrounds");
		PlayerPrefs.Save();
	}
	public void Buy_hasMarkerFacility()
	{
		hasMarkerFacility	=	true;
		EncryptedPlayerPrefs.Prefs.SetString("hasMarkerFacility", "hasMarkerFacility");
		PlayerPrefs.Save();
	}
	public void Buy_hasRemovedIAd()
	{
		hasRemovedIAd	=	true;
		EncryptedPlayerPrefs.Prefs.SetString("hasRemovedIAd", "hasRemovedIAd");
		PlayerPrefs.Save();
	}
}
