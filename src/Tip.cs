/*
 * Tutorial tip with a title and content localized by its number, an image path, and a viewed flag
 * stored in PlayerPrefs. getTips builds tips from the fixed id list in that order and filters them
 * by the state requested.
 */
using System.Collections;
using UnityEngine;


public class Tip
{
	public int number;
	public string title;
	public string content;

	public string image;

	/// <summary>
	/// The order of this list is the order in which tips are returned. The ids are not sorted.
	/// </summary>
	private static int[] sTipIds = {1,2,3,15,4,13,14,5,6,16};
 
	public enum TipState{All,Viewed,NotViewed}

	public Tip (int p_number){
		number = p_number;

		title = LocalizationManager.GetInstance().Value("TipTitle"+p_number);
		content = LocalizationManager.GetInstance().Value("TipDescription"+p_number);
		// For example, tip 15 maps to "ImagesTuto/15".
		image = "ImagesTuto/" + p_number;
	}

	public static ArrayList getTips(TipState state){

		ArrayList tips = new ArrayList ();

		for (int i = 0; i < sTipIds.Length;i++) {
			Tip t = new Tip(sTipIds[i]);
			if(state == TipState.All){
				tips.Add(t);
			}else if(state == TipState.Viewed && t.isViewed()){
				tips.Add(t);
			}else if(state == TipState.NotViewed && !t.isViewed()){
				tips.Add(t);
			}
		}
		return tips;
	}

	public void view(){

		PlayerPrefs.SetInt (Config.TipNumberView(number), 1);
	}

	public bool isViewed(){

		// A tip counts as viewed only when the stored value is exactly 1. A missing key defaults
		// to 0.
		int view = PlayerPrefs.GetInt (Config.TipNumberView(number), 0);
		if (view == 1) {
			return true;
		} else {
			return false;
		}
	}

}
