/*
 * Holds the world and level catalogue read from a JSON resource and tracks the current world and
 * level. The serializable classes mirror that JSON. Initialize rebuilds the catalogue and picks
 * the current entries, and the scene methods choose which scene to load from them.
 */
using UnityEngine;

[System.Serializable]
public class WorldManagerData {
	public WorldData[] worlds;
}

[System.Serializable]
public class WorldData {
	public int number;
	public string name;
	public string skybox;
	public LevelData[] levels;
	public int previousWorldNumber;
	public int nbStarsRequired;
}

[System.Serializable]
public class LevelData {
	public int number;
	public string name;
	public string sceneName;
	public int nbMiniStars;
	public int nbGatesRequired;
	public int nbLifes;
}

[System.Serializable]
public class WorldDataUser {
	public int statusOpen;
}

[System.Serializable]
public class LevelDataUser {
	public int starsWin;
	public int statusOpen;
}

public class WorldManager {
	public static WorldManager singleton;

	public Worlds worlds;

	public World currentWorld;
	public Level currentLevel;

	public static WorldManager GetInstance() {
		if(singleton == null) {
			singleton = new WorldManager();
		}
		return singleton;
	}

	public void Initialize() {
		Initialize(-1, -1);
	}
	/// <summary>
	/// A world number of -1 or below leaves both current entries null, and an unknown world leaves
	/// the level null too. Each call builds a new Worlds, so repeated calls do not pile up entries.
	/// </summary>
	public void Initialize(int currentWorldNumber, int currentLevelNumber) {
		worlds = new Worlds();
		LoadWorlds();

		this.currentWorld = null;
		this.currentLevel = null;
		if(currentWorldNumber > -1) {
			this.currentWorld = worlds.GetWorld(currentWorldNumber);
			if(this.currentWorld != null) {
				this.currentLevel = this.currentWorld.levels.GetLevel(currentLevelNumber);
			}
		}
	}

	/// <summary>
	/// Adds one World per JSON entry in file order; without the file, worlds stays empty.
	/// </summary>
	public void LoadWorlds() {
		TextAsset fileText = (TextAsset) Resources.Load("Worlds/worlds", typeof(TextAsset));

		if(fileText != null && fileText.text != null && fileText.text.Length > 0) {
			string dataAsJson = fileText.text;
			WorldManagerData loadedWorldManagerData = JsonUtility.FromJson<WorldManagerData>(dataAsJson);

			for (int i = 0; i < loadedWorldManagerData.worlds.Length; i++) {
				WorldData worldData = loadedWorldManagerData.worlds[i];
				World world = new World(worldData);
				worlds.Add(world);
			}

			Debug.Log("Worlds data loaded");
		} else {
			Debug.Log("Cannot find file!");
		}
	}

	/// <summary>
	/// The next level is number + 1 in the current world, so after level 4 it asks for level 5;
	/// returns null when there is none or nothing is current.
	/// </summary>
	public Level GetNextLevel() {
		Level ret = null;
		if(currentLevel != null && currentWorld != null) {
			ret = this.currentWorld.levels.GetLevel(currentLevel.number+1);
		}
		return ret;
	}

	public void ReLoadWorld() {
		if(this.currentLevel != null) {
			Application.LoadLevel(currentLevel.sceneName);
		} else if(this.currentWorld != null) {
			Application.LoadLevel(currentWorld.sceneName);
		}
	}
	/// <summary>
	/// From a level it goes to the level select scene, and from a world screen to the start scene.
	/// </summary>
	public void BackWorld() {
		if(this.currentLevel != null) {
			Application.LoadLevel("select_level");
		} else {
			Application.LoadLevel("start_game");
		}
	}

	/// <summary>
	/// IsLevel and IsWorld are exact opposites, both decided only by currentLevel.
	/// </summary>
	public bool IsLevel() {
		return (currentLevel != null);
	}
	public bool IsWorld() {
		return (currentLevel == null);
	}

	/// <summary>
	/// Leaves worlds null, so Initialize must run again before anything reads it.
	/// </summary>
	public void RemoveAllDatas() {
		worlds.RemoveAllDatas();
		worlds = null;
	}
}
