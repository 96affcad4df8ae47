/*
 * ArrayList of Level objects with lookup by number and totals. Every count skips fake levels. Each
 * real level adds 3 possible stars and one gate, and that gate is green once the level is
 * finished.
 */
using System.Collections;

public class Levels :ArrayList
{

	public Levels ()
	{

	}

	public Level GetLevel(int levelNumber){
		// Returns the first level with a matching number, or null when none matches.
		Level ret = null;
		foreach (Level l in this) {
			if(l.number == levelNumber){
				ret = l;
				break;
			}
		}
		return ret;
	}

	public int GetAllStarsWin (){
		int stars = 0;

		foreach (Level l in this) {
			if (!l.fakeLevel) {
				stars += l.GetStarsWin ();
			}
		}
		return stars;
	}

	public int GetTotalStars (){
		int stars = 0;
		
		foreach (Level l in this) {
			if (!l.fakeLevel) {
					stars += 3;
			}
		}
		return stars;
	}

	public int GetNbGreenGates(){
		int g = 0;
		
		foreach (Level l in this) {
			if (!l.fakeLevel && l.isFinish ()) {
				g++;
			}
		}
		return g;
	}

	public int GetTotalGates(){
		int g = 0;
		
		foreach (Level l in this) {
			if (!l.fakeLevel) {
				g ++;
			}
		}
		return g;
	}

	public void RemoveAllDatas(){
		foreach (Level l in this) {
			l.RemoveAllDatas ();
		}
	}
}
