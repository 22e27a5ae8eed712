using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The game's totals, its ads, and the game dictionary: truck and level data kept in PlayerPrefs,
/// each value under its own key.
/// </summary>
public class CommonFunctions {

	public static int totalLevels = 30;
	public static int totalPlayerTrucks = 5;
	public static int totalLevelPages = 3;
	public static string gpHighScoresId = "highscores";

	private static Dictionary<string,string> gameDictionary = new Dictionary<string,string>();

	/// <summary>
	/// First-run data: truck 0 and level 0 (for every truck) open, the rest locked.
	/// </summary>
	private static Dictionary<string,string> defaultPlayerData()
	{
		Dictionary<string,string> data = new Dictionary<string,string>();
		for(int p=0;p<totalPlayerTrucks;p++)
		{
			data["playertruck"+p+"locked"] = (p==0)?"no":"yes";
			data["playertruck"+p+"name"] = "TRUCK "+(p+1);
			data["playertruck"+p+"unlockvalue"] = (p*2500).ToString();
		}
		for(int i=0;i<totalLevels;i++)
		{
			data["level"+i+"time"] = (60+i*5).ToString();
			data["level"+i+"score"] = (500+i*50).ToString();
			for(int p=0;p<totalPlayerTrucks;p++)
			{
				data["level"+i+"player"+p+"locked"] = (i==0)?"no":"yes";
			}
		}
		return data;
	}

	public static void savePlayerData()
	{
		foreach(KeyValuePair<string,string> item in defaultPlayerData())
		{
			changeGameDictionary(item.Key, item.Value);
		}
	}

	public static void getPlayerData()
	{
		foreach(string key in defaultPlayerData().Keys)
		{
			if(PlayerPrefs.HasKey(key))
				gameDictionary[key] = PlayerPrefs.GetString(key);
		}
	}

	public static string getGameDictionaryData(string key)
	{
		string value;
		return gameDictionary.TryGetValue(key, out value) ? value : null;
	}

	public static void changeGameDictionary(string key, string value)
	{
		gameDictionary[key] = value;
		PlayerPrefs.SetString(key, value);
	}

	public static void showBannerAds()
	{
		AdNetwork.ShowBanner();
	}

	public static void showFullscreenAds(string placement)
	{
		AdNetwork.ShowFullscreen(placement);
	}
}
