/*
 * Runs once per change of application version. The saved data version is compared with the app
 * version with its dots removed. When the saved value is below 103, per-level star counts are
 * moved into the world and level records of WorldManager. The current version is then stored, so
 * the next launch logs up to date.
 */
using UnityEngine;

public class UpdateDatas
{
	public static void MigrateDatas()
	{
        Debug.Log("Application Version : " + Application.version.Replace(".", string.Empty));
        // The version must contain only digits and dots: 1.0.3 becomes 103.
        int currentAppVersion = int.Parse(Application.version.Replace(".", string.Empty));
        int datasVersion = PlayerPrefs.GetInt(Config.DATA_VERSION, 0);
        Debug.Log("Data Version : " + datasVersion);
        Debug.Log("Current Version : " + currentAppVersion);

        // A fresh install reads 0, so it always enters here; MigrateTo103 then finds no level 1
        // stars and only the version is saved.
        if(datasVersion != currentAppVersion) {
			if (datasVersion < 103)
			{
				FakeDatasFor103();
				MigrateTo103();
			}
            Debug.Log("Save new Data Version : " + currentAppVersion);
            PlayerPrefs.SetInt(Config.DATA_VERSION, currentAppVersion);
		}else {
			Debug.Log("Data up to date");
		}
	}

	private static void MigrateTo103()
	{
		Debug.Log("MigrateTo103 START");

		// Level 1 having stars is the signal that old data exists. Otherwise no world data is
		// initialised.
		if(PlayerPrefs.GetInt(LevelNumberStarsWin(1), 0) != 0) {
			Debug.Log("Some datas need to be migrate");
			WorldManager worldManager = WorldManager.GetInstance();
			worldManager.Initialize();

			for (int i = 1; i <= 10; i++)
			{
				int nbStarsWin = PlayerPrefs.GetInt(LevelNumberStarsWin(i), 0);
				if (nbStarsWin > 0)
				{
					Debug.Log("Level " + i + " : migration with nbStarsWin : " + nbStarsWin);
					int worldNumber = 1;
					// Old levels 1–3 map to world 1, 4–6 to world 2, 7–9 to world 3 and 10 to
					// world 4.
					if (i == 4 || i == 5 || i == 6)
					{
						worldNumber = 2;
					}
					else if (i == 7 || i == 8 || i == 9)
					{
						worldNumber = 3;
					}
					else if (i == 10)
					{
						worldNumber = 4;
					}

					// The level number inside the world cycles 1, 2, 3. For example, old level 5
					// becomes world 2 level 2, and level 10 becomes world 4 level 1.
					int levelNumber = 1;
					if (i == 1)
					{
						levelNumber = 1;
					}
					else if (i == 2)
					{
						levelNumber = 2;
					}
					else if (i == 3)
					{
						levelNumber = 3;
					}
					else if (i == 4)
					{
						levelNumber = 1;
					}
					else if (i == 5)
					{
						levelNumber = 2;
					}
					else if (i == 6)
					{
						levelNumber = 3;
					}
					else if (i == 7)
					{
						levelNumber = 1;
					}
					else if (i == 8)
					{
						levelNumber = 2;
					}
					else if (i == 9)
					{
						levelNumber = 3;
					}
					else if (i == 10)
					{
						levelNumber = 1;
					}

					World world = worldManager.worlds.GetWorld(worldNumber);
					world.setOpened();
					world.levels.GetLevel(levelNumber).SetStarsWin(nbStarsWin);

					// The key is removed once migrated, so a later run cannot migrate it twice.
					PlayerPrefs.DeleteKey(LevelNumberStarsWin(i));
				}
				else {
					// Migration stops at the first level without stars, so levels after a gap stay
					// in the old keys.
					break;
				}
			}
			Debug.Log("finish migration");
		}
		Debug.Log("MigrateTo103 FINISH");
	}

	private static void FakeDatasFor103()
	{
		if (Config.DEV_MODE)
		{
			Debug.Log("FakeDatasFor103 START");
			PlayerPrefs.SetInt(LevelNumberStarsWin(1), 1);
			PlayerPrefs.SetInt(LevelNumberStarsWin(2), 2);
			PlayerPrefs.SetInt(LevelNumberStarsWin(3), 3);
			PlayerPrefs.SetInt(LevelNumberStarsWin(4), 2);
			PlayerPrefs.SetInt(LevelNumberStarsWin(5), 2);
			Debug.Log("FakeDatasFor103 FINISH");
		}
	}

	static string LEVEL = "level";
	static string STARS_WIN = "starsWin";
	static string LevelNumberStarsWin(int number) {
		return LEVEL + "_" + number + "_" + STARS_WIN;
	}
}
