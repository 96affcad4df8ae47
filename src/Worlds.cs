/*
 * ArrayList of World objects with lookup by number. Its totals add up each world's Levels totals,
 * so fake levels are left out here as well.
 */
using System.Collections;

public class Worlds : ArrayList
{

	public Worlds ()
	{

	}

	public World GetWorld(int worldNumber){
		// Returns the first world with a matching number, or null when none matches.
		World ret = null;
		foreach (World w in this) {
			if(w.number == worldNumber){
				ret = w;
				break;
			}
		}
		return ret;
	}

	public int GetAllStarsWin (){
		int stars = 0;
		
		foreach (World w in this) {
			stars += w.levels.GetAllStarsWin();
		}
		return stars;
	}


	public int GetTotalStars (){
		int stars = 0;
		
		foreach (World w in this) {
			stars += w.levels.GetTotalStars();
		}
		return stars;
	}

	public int GetNbGreenGates(){
		int r=0;
		foreach (World w in this) {
			r += w.levels.GetNbGreenGates();
		}

		return r;
	}

	public int GetTotalGates(){
		int r = 0;
		
		foreach (World w in this) {
			r += w.levels.GetTotalGates();
		}
		
		return r;
	}

	public void RemoveAllDatas(){
		// Deletes the saved files of every world and all of its levels.
		foreach (World w in this) {
			w.RemoveAllDatas();
		}
	}

}
