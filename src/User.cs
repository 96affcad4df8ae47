/*
 * Lazily created, process-wide user record. Init refills the star and gate counts from
 * WorldManager, which PopupPause reads for its star total.
 */
using UnityEngine;

/// <summary>
/// Entité correspondant a un utilisateur.
/// </summary>
public class User
{
	public int nbGates;
	public int nbMiniStars;

	private static User singleton;

	public static User GetInstance() {
		if( singleton == null ) singleton = new User();
		return singleton;
	}

	public void Init(GameManager gameManager) {
		nbMiniStars = WorldManager.GetInstance().worlds.GetAllStarsWin();
		nbGates = WorldManager.GetInstance().worlds.GetNbGreenGates();
	}

}
