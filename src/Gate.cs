/*
 * Sets a gate's colour and open state at start from level progress, and turns its particles on and
 * off as the ball comes near or leaves. A winning gate is open and blue; a world gate is open and
 * green when worldNumber names an existing world; otherwise the gate follows levelNumber in the
 * current world.
 */
using UnityEngine;

public class Gate : BallMonoBehaviour, IBallIsNearListener {
	public int levelNumber;
	public Level level;
	public World world;
	public GateIris m_gateIris;
	public GateParticle m_gateParticle;
	public GateWorld m_gateWorld;
	public GateGravity m_gateGravity;
	public Transform m_gateMesh;
	public BallIsNear m_ballIsNear;
	public GameObject m_shakeCameraZone;
	public bool gateWin = true;
	public int worldNumber = -1;

	// Use this for initialization
	void Start () {
		base.Start();
		if(this.gateWin) {
			Open(true);
			RendererUtils.changeMaterial(this.m_gateMesh, MaterialUtils.GetInstance().defaultBlueMaterial);
		} else {
			this.world = WorldManager.GetInstance().worlds.GetWorld(worldNumber);
			if(world != null) {
				RendererUtils.changeMaterial(this.m_gateMesh, MaterialUtils.GetInstance().defaultGreenMaterial);
				Open(true);
			} else {
				this.level = WorldManager.GetInstance().currentWorld.levels.GetLevel(levelNumber);
				if(level != null) {
					m_gateIris.init(level);
					// Only an Opened status opens the gate: finished levels show green, unfinished
					// ones blue, and any other status red.
					bool open = level.isOpen() == World.StatusOpen.Opened;
					Open(open);
					if(open) {
						if(level.isFinish()) {
							RendererUtils.changeMaterial(this.m_gateMesh, MaterialUtils.GetInstance().defaultGreenMaterial);
						} else {
							RendererUtils.changeMaterial(this.m_gateMesh, MaterialUtils.GetInstance().defaultBlueMaterial);
						}
					} else {
						RendererUtils.changeMaterial(this.m_gateMesh, MaterialUtils.GetInstance().defaultRedMaterial);
					}
				} else {
					Open(false);
					RendererUtils.changeMaterial(this.m_gateMesh, MaterialUtils.GetInstance().defaultRedMaterial);
				}
			}
		}
	}

	/// <summary>
	/// Switches the iris, GateWorld, GateGravity, BallIsNear and camera shake zone together, so a
	/// closed gate's gravity object is inactive and cannot pull the ball.
	/// </summary>
	void Open(bool open) {
		m_gateIris.Open(open);
		m_gateWorld.On(open);
		m_gateGravity.On(open);
		m_ballIsNear.On(open);
		m_shakeCameraZone.SetActive(open);
	}

	/// <summary>
	/// Proximity callbacks: particles are on while the ball is near and off once it leaves.
	/// </summary>
	public void BallIsNear() {
		m_gateParticle.EnabledParticles(true);
	}
	public void BallIsFar() {
		m_gateParticle.EnabledParticles(false);
	}
}
