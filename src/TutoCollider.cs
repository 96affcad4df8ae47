using UnityEngine;
using System.Collections;

/// <summary>
/// Le trigger de couleur qui lance des popups tuto.
/// </summary>
public class TutoCollider : BallMonoBehaviour {
 
    public int[] number;

	void Start () {
        base.Start();
    }
	
	public void OnTriggerEnter (Collider myTrigger) {
		if (gameManager.IsGame()) {
            if (myTrigger.gameObject.name == Config.BALL_NAME) {
                // Crée la liste de tips.
                ArrayList tips = new ArrayList();
                for (int i = 0; i < number.Length; i++) {
                    Tip tip = new Tip(number[i]);
                    if (!tip.isViewed()) tips.Add(tip);
                }
                // Si une tips au moins est pas visualisé.
                if (tips.Count > 0)
                {
                    gameManager.CreatePopupTuto(tips, false, true);
                }
            }
        }
	}
}
