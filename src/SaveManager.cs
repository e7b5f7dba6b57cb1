/*
 * Keeps the player's progress in static fields and stores it as a 15-line text file in the
 * persistent data path. Load writes the defaults when the file is absent, and otherwise parses the
 * file line by line. Save rewrites the whole file from the fields. Callers must Load before
 * reading the fields. The line order in DataToBuffer and DataFromBuffer must match exactly.
 */
using UnityEngine;
using System.IO;
using System;

public static class SaveManager {
	//static variables
	private const int FIRST_VERSION = 0;
	private const int NEW_VERSION = 0;
	private const int SHOP_ITEM_NUM = 6;

	//temporary variables
	private static int saveVersion = 0;
	public static int bestScore = 0;	 	 
	public static int bestCombo = 0;	 	 
	public static int coin = 0;	 	 
	public static int selectedCharacter = 0;
	public static bool isUnlockAds = false;
	public static int[] _characterState = new int[SHOP_ITEM_NUM];
	public static bool isMusicEnable = true;
	public static bool isSoundEnable = true;
	public static long BonusTicks = 0;
	
	//Save file path
	static string filePath = Application.persistentDataPath + "/data.txt";
	
	//public function
	public static void Save(){
		DataToBuffer();
		Show();
	}
	
	public static void Load(){
		if(!File.Exists(filePath)){				
			// The defaults are written at once, so the file exists on the next launch.
			DataDefault();
			DataToBuffer();
		}else{				
			DataFromBuffer();
		}
		Show();
	}
	
	//Check High Score
	public static bool checkHighScore(int newScore){
		bool ret = false;
		if(newScore > bestScore){
			bestScore = newScore;
			ret = true;
		}

		return ret;
	}

	//Check High Combo
	public static bool checkHighCombo(int combo){
		bool ret = false;
		if(combo > bestCombo){
			bestCombo = combo;
			ret = true;
		}
		
		return ret;
	}

	public static void CheckRemoveAds(int combo) {
		// removeads
		if (IAPController.Instance.isUnlockRemoveAds() == false)
		{
			// A combo above 1000 unlocks ad removal when it is not already unlocked. The flag is
			// saved before the IAP unlock and the notification pop-up.
			if (combo > 1000) {
				isUnlockAds = true;
				Save();
				
				IAPController.Instance.UnlockRemoveAds();
				OnRemoveAds();
			}
		}	
	}

	private static void OnRemoveAds(){
		// Looks up the pop-up by object name, so it needs an object called NotificationMessage in
		// the current scene.
		GameObject.Find(("NotificationMessage")).GetComponent<Notification>().Pop();
	}
	
	// Default Data
	public static void DataDefault(){
		Debug.Log("------- DATA DEFAULT -----");
		saveVersion = FIRST_VERSION;
		//game play
		bestScore = 0;
		bestCombo = 0;
		//System
		coin = 0;
		//Character
		selectedCharacter = 0;
		isUnlockAds = false;
		isMusicEnable = true;
		isSoundEnable = true;
		for(int i=0; i<SHOP_ITEM_NUM; ++i){
			_characterState[i] = 0;
		}
		// Only the first character starts as owned, with state 1.
		_characterState[0] = 1;
		BonusTicks = 0;
	}
	
	// Loading data from file
	private static void DataFromBuffer(){
		int i = 0;
		string[] file = File.ReadAllLines(filePath);
		saveVersion = int.Parse(file[i++]);			
		bestScore = int.Parse(file[i++]);
		bestCombo = int.Parse(file[i++]);
		coin = int.Parse(file[i++]);
		selectedCharacter = int.Parse(file[i++]);

		// An empty ads line reads as false instead of making bool.Parse throw.
		if(file[i] != string.Empty) { //can null value
			isUnlockAds = bool.Parse(file[i]);
		}else{
			isUnlockAds = false;
		}
		++i;
		for(int j=0; j<SHOP_ITEM_NUM; ++j){
			_characterState[j] = int.Parse(file[i++]);
		}
		isMusicEnable = bool.Parse(file[i++]);
		isSoundEnable = bool.Parse(file[i++]);
		// The fixed layout has 5 ints, the ads flag, 6 character states and 2 bools, which makes
		// 14 lines. A 15th line holds BonusTicks, so a 14-line file loads with BonusTicks set to
		// 0.
		if( file.Length  > 14) { //bonus item check
			BonusTicks = long.Parse(file[i++]);
		}else{
			BonusTicks = 0;
		}
		
	}
	
	// Convert data to buffer
	private static void DataToBuffer(){
		// The 15 lines are 5 + 1 + SHOP_ITEM_NUM (6) + 2 + 1; changing SHOP_ITEM_NUM means
		// changing this size as well.
		string[] file = new string[15];
		#region Update File Backup Ticks
		
		int i=0;
		file[i++] = saveVersion.ToString();
		file[i++] = bestScore.ToString();
		file[i++] = bestCombo.ToString();
		file[i++] = coin.ToString();
		
		file[i++] = selectedCharacter.ToString();
		file[i++] = isUnlockAds.ToString();
		for(int j=0; j<SHOP_ITEM_NUM; ++j){
			file[i++] = _characterState[j].ToString();
		}
		
		file[i++] = isMusicEnable.ToString();
		file[i++] = isSoundEnable.ToString();
		file[i++] = BonusTicks.ToString();
		
		File.WriteAllLines(filePath, file);
		#endregion
	}
	
	private static void Show(){

	}
	
	// Apply a new information system with the old version (if present)
	private static void SysSaveVersion(int version){
		// Runs every upgrade step from the stored version up to NEW_VERSION. With both at 0, the
		// loop runs zero times.
		for(int i=version;i<NEW_VERSION;++i){
			NewVersionData(i);
		}
	}
	
	private static void NewVersionData(int index){
		switch(index){
		case 0:
			// Update File Backup Ticks
			BonusTicks = System.DateTime.Now.Ticks;
			break;
		}
	}
}
