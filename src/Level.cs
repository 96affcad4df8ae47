/*
 * Level entry built from LevelData. It holds fixed settings plus the player's progress: stars won
 * and open status. Progress is kept in an 8-byte binary file for each world and level. The
 * constructor loads that file, SetStarsWin and setOpened write it back, and isOpen works out the
 * status shown from the saved status, dev mode and the previous level.
 */
using UnityEngine;
				
public class Level
{

	public int number = 0;
	public string name = string.Empty;
	public string sceneName = string.Empty;
	public World parentWorld;
	public int nbMiniStars;
	public int nbGatesRequired;
	public int nbLifes;
	public bool fakeLevel;

	int starsWin = 0;
	World.StatusOpen statusOpen = World.StatusOpen.NotOpen;

	public Level (LevelData levelItem,World p_parentWorld){
		this.number = levelItem.number;
		// The display name is the localized title followed by world-level. For example, world 2
		// level 5 gives the title plus " 2-5".
		this.name = LocalizationManager.GetInstance ().Value(levelItem.name) + " " + p_parentWorld.number + "-" + number;
		this.sceneName = levelItem.sceneName;
		this.parentWorld = p_parentWorld;
		nbMiniStars = levelItem.nbMiniStars;
		nbGatesRequired = levelItem.nbGatesRequired;
		nbLifes = levelItem.nbLifes;
		starsWin = 0;
		statusOpen = World.StatusOpen.NotOpen;
		LoadData ();
	}

	string DataFileName (){
		// For example, world 2 level 5 uses "world_2_level_5.dat" under persistentDataPath.
		return "world_" + parentWorld.number + "_level_" + number + ".dat";
	}

	void SaveData()
	{
		var file = System.IO.Path.Combine (Application.persistentDataPath, DataFileName ());
		var stream = BallUtils.CreateFile (file);
		
		LevelDataUser levelData = new LevelDataUser ();
		levelData.starsWin = starsWin;
		levelData.statusOpen = (int)statusOpen;
		
		var writer = new System.IO.BinaryWriter (stream);
		// Two Int32 values are written, starsWin then statusOpen, for 8 bytes in total. This
		// matches the length check in LoadData.
		writer.Write (levelData.starsWin);
		writer.Write (levelData.statusOpen);
		writer.Flush ();
		stream.Close ();
		
	}
	void LoadData()
	{
		var file = System.IO.Path.Combine (Application.persistentDataPath, DataFileName());
		
		if ( System.IO.File.Exists (file))
		{
			var stream = System.IO.File.Open (file,System.IO.FileMode.Open);
			// A file of any other length is ignored, which leaves zero stars and NotOpen.
			if (stream.Length == 8) {
				var reader = new System.IO.BinaryReader (stream);
				LevelDataUser data = new LevelDataUser ();
				data.starsWin = reader.ReadInt32 ();
				data.statusOpen = reader.ReadInt32 ();
				
				starsWin = data.starsWin;
				statusOpen =  (World.StatusOpen)data.statusOpen;
			}
			stream.Close ();

		}

	}

	void DeleteData(){
		var file = System.IO.Path.Combine (Application.persistentDataPath, DataFileName());
		if ( System.IO.File.Exists (file))
		{
			System.IO.File.Delete(file);
		}
	}

	//Stars
	public void SetStarsWin (int p_starsWin){
		// Only a higher score is kept and saved. For example, 2 stars followed by 1 keeps 2. The
		// first win also moves NotOpen to Opening.
		if (p_starsWin > starsWin) {
			starsWin = p_starsWin;
			if(statusOpen == World.StatusOpen.NotOpen){
				statusOpen = World.StatusOpen.Opening;
			}
			SaveData ();
		}
	}

	public int GetStarsWin(){
		return starsWin;
	}

	//Level isOpen
	public void setOpened(){
		statusOpen = World.StatusOpen.Opened;
		SaveData ();
	}

	public World.StatusOpen isOpen(){

		World.StatusOpen isOpen = World.StatusOpen.NotOpen;

		// A saved Opened or Opening status is returned as it is. Otherwise the level is Opening if
		// the previous level is finished or there is no previous level, as with the first one.
		if (Config.DEV_MODE) {
			isOpen = World.StatusOpen.Opened;
		} else if (statusOpen == World.StatusOpen.Opened) {
			isOpen = statusOpen;
		} else if (statusOpen == World.StatusOpen.Opening) {
			isOpen = statusOpen;
		} else {
			Level previousLevel = GetPreviousLevel ();
			if (previousLevel != null) {
				if (previousLevel.isFinish ()) {
					isOpen = World.StatusOpen.Opening;
				}
			} else {
				isOpen = World.StatusOpen.Opening;
			}
		}

		return isOpen;

	}

	public Level GetPreviousLevel(){
		// Looks up number - 1 in the same world and returns null when no such level exists.
		return parentWorld.levels.GetLevel (number - 1);
	}

	public bool isFinish(){
		bool isFinish = false;
		// A level counts as finished once at least one star has been won.
		if ( starsWin > 0) {
			isFinish = true;		
		} else {
			isFinish = false;		
		}
		return isFinish;
	}

	public void RemoveAllDatas(){
		DeleteData ();
	}
}
