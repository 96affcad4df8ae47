/*
 * World entry built from WorldData. It owns its Levels and keeps an open status in a 4-byte file
 * per world. The constructor creates each Level, which loads its own file, and then loads the
 * world's status. isOpen combines the first-world rule, the saved status and the stars won in the
 * previous world.
 */
using UnityEngine;

				
public class World
{
	
	public int number = 0;
	public string name = string.Empty;
	public string sceneName = string.Empty;
	public string skybox = string.Empty;

	public Levels levels;

	public int previousWorldNumber = 0;
	public int nbStarsRequired;

	public enum StatusOpen { NotOpen = 0,Opening, Opened};

	public World.StatusOpen statusOpen;

	public World(WorldData worldItem){
		this.number = worldItem.number;
		this.name = LocalizationManager.GetInstance ().Value("WorldTitle") + " " + number;
		this.skybox = worldItem.skybox;
		// The scene name comes from the number. For example, world 3 gives "level_3-0".
		this.sceneName = "level_" + number + "-0";
		this.previousWorldNumber = worldItem.previousWorldNumber;
		this.nbStarsRequired = worldItem.nbStarsRequired;
		levels = new Levels ();
		for(int i=0; i < worldItem.levels.Length;i++){
			LevelData levelItem = worldItem.levels[i];
			// Each Level gets this world as its parent, which its previous-level lookup relies on.
			Level level = new Level(levelItem,this);
			levels.Add(level);
		}
		statusOpen = World.StatusOpen.NotOpen;
		LoadData ();
	}

	//Data

	string DataFileName (){
		return "world_" + number + ".dat";
	}

	void SaveData()
	{
		var file = System.IO.Path.Combine (Application.persistentDataPath, DataFileName ());
		var stream = BallUtils.CreateFile (file);
		
		WorldDataUser worldData = new WorldDataUser ();
		worldData.statusOpen = (int)statusOpen;
		
		var writer = new System.IO.BinaryWriter (stream);
		// A single Int32 is written, 4 bytes, which matches the length check in LoadData.
		writer.Write (worldData.statusOpen);
		writer.Flush ();
		stream.Close ();
		
	}
	void LoadData()
	{
		var file = System.IO.Path.Combine (Application.persistentDataPath, DataFileName());
		
		if ( System.IO.File.Exists (file))
		{
			var stream = System.IO.File.Open (file,System.IO.FileMode.Open);
			// A file of any other size is ignored, and the status stays NotOpen.
			if (stream.Length == 4) {
				var reader = new System.IO.BinaryReader (stream);
				WorldDataUser data = new WorldDataUser ();
				data.statusOpen = reader.ReadInt32 ();
				
				statusOpen = (World.StatusOpen)data.statusOpen;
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

	//End Data

	public World.StatusOpen isOpen(){
		
		World.StatusOpen isOpen = World.StatusOpen.NotOpen;

		if (Config.DEV_MODE) {
			isOpen = World.StatusOpen.Opened;
		}

		// A previousWorldNumber of 0 marks a world that is always Opened.
		if (previousWorldNumber == 0) {
			isOpen = World.StatusOpen.Opened;
		} else if (statusOpen == World.StatusOpen.Opened) {
			isOpen = statusOpen;
		} else if (statusOpen == World.StatusOpen.Opening) {
			isOpen = statusOpen;
		} else {

			// An unopened world becomes Opening once the stars won in its previous world reach
			// nbStarsRequired. For example, 12 stars won against 10 required is enough. If the
			// previous world is missing, the status stays NotOpen.
			World previousWorld = WorldManager.GetInstance().worlds.GetWorld (previousWorldNumber);
			if(previousWorld != null){
				if(previousWorld.levels.GetAllStarsWin()  >= nbStarsRequired){
					isOpen = World.StatusOpen.Opening;
				}
			}
		}
		
		return isOpen;
		
	}

	public void setOpened(){
		statusOpen = World.StatusOpen.Opened;
		SaveData ();
	}

	public void RemoveAllDatas(){
		// Deletes the world's file and each level's file. The values already in memory are
		// unchanged.
		DeleteData ();
		levels.RemoveAllDatas ();
	}

}
