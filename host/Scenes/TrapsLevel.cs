// The traps and the door of TrapsLevel, and the power-up pickups of BansheeLevel (layout: top of LevelScenes.cs).
// TrapsLevel: one trap a lane of the free area, each reached from the way round (x -13) going +x:
//   z 9    SpikeTrap1 (tag spiketrap, x -6..-4): stepped on, its warning, 2 s later its spikes;
//   z 12.5 SpikeTrapInterval1 (x -6..-4): spikes on 2 s, warning 1 s, off 2 s, warning 1 s, and again;
//   z 16   Axe1 hung at (-5,3,16), its blade swinging across x -7.4..-2.6;
//   z 19.5 FlyingBomb1 flying between x 6 and -7 (BombPoint1, BombPoint2), 1 s wait at each end, hitting within 2;
//   z 23   ActionButton1 at (-6,0,23), which opens Door1 at (4,1,23), passing ActionButton2 at x -9, a trap button;
//   z 26.5 FallPlane1 (tag fallplane), a pit x -7..-1, z 25..28, crossed by the platform FlyPlane1 (x -6..-1, turned 90 degrees).
// BansheeLevel: PowerUpSpeed, PowerUpSilence, PowerUpInvisibility at x -7, z 16, 20, 24 (5 s each, by PowerUp).
using UnityEngine;

public static partial class Scenes
{
	static partial void PopulateTrapsLevel()
	{
		Spikes("SpikeTrap1", 9, "spiketrap").AddComponent<SpikeTrapBehaviour>();
		GameObject goInterval = Spikes("SpikeTrapInterval1", 12.5f, "Untagged");
		goInterval.AddComponent<AudioSource>().clip = new AudioClip { name = "spikes" };
		goInterval.AddComponent<SpikeTrapWithIntervalBehaviour>();

		// la scure: il perno ruota attorno a z, la lama (ascia) pende 2 unità sotto
		GameObject goAxe = Make("Axe1", null, -5, 3, 16);
		goAxe.AddComponent<AxeOscillationBehaviour>().m_fSpeed = 2;
		GameObject goBlade = Make("ascia", goAxe, 0, -2, 0);
		goBlade.AddComponent<MeshRenderer>();
		goBlade.AddComponent<BoxCollider>().size = new Vector3(1, 1, 0.5f);
		Make("AxeHit", goBlade);

		GameObject goBomb = Make("FlyingBomb1", null, 6, 1, 19.5f);
		goBomb.AddComponent<MeshRenderer>();
		FlyingBombBehaviour cBomb = goBomb.AddComponent<FlyingBombBehaviour>();
		cBomb.m_fSpeed = 2;
		cBomb.m_fRadius = 2;
		cBomb.m_aPath = new GameObject[] { Make("BombPoint1", null, -7, 1, 19.5f), Make("BombPoint2", null, 6, 1, 19.5f) };
		cBomb.m_aPathTime = new float[] { 1, 1 };

		GameObject goDoor = Make("Door1", null, 4, 1, 23, "level_wall");
		goDoor.transform.localScale = new Vector3(1, 2, 3);
		goDoor.AddComponent<MeshRenderer>();
		goDoor.AddComponent<BoxCollider>();
		GameObject goButton = Make("ActionButton1", null, -6, 0, 23);
		goButton.AddComponent<MeshRenderer>();
		Make("gradiente_pulsante_porta", goButton, 0, 0.1f, 0).AddComponent<MeshRenderer>();
		goButton.AddComponent<ActionPointButton>().m_goDestinations = new GameObject[] { goDoor };
		ActionPointButton cTrapButton = Make("ActionButton2", null, -9, 0, 23).AddComponent<ActionPointButton>();
		cTrapButton.m_enActionTypeID = ActionPointButton.ACTIONBUTTONTYPE.ABT_ACTIVETRAP;
		cTrapButton.m_goDestinations = new GameObject[0];

		GameObject goPit = Make("FallPlane1", null, -4, 0.05f, 26.5f, "fallplane");
		goPit.AddComponent<MeshRenderer>();
		goPit.AddComponent<BoxCollider>().size = new Vector3(6, 0.1f, 3);
		GameObject goPlatform = Make("FlyPlane1", null, -5, 0.15f, 26.5f);
		goPlatform.AddComponent<MeshRenderer>();
		goPlatform.transform.rotation = Quaternion.Euler(0, 90, 0);
		goPlatform.AddComponent<BoxCollider>().size = new Vector3(2, 0.1f, 2);
		FlyPlaneBehaviour cPlatform = goPlatform.AddComponent<FlyPlaneBehaviour>();
		cPlatform.m_aPath = new GameObject[] { Make("FlyPoint1", null, -2, 0.15f, 26.5f), Make("FlyPoint2", null, -5, 0.15f, 26.5f) };
		cPlatform.m_aPathTime = new float[] { 2, 2 };
	}

	/** A 2x2 spike trap at (-5, iZ) on the floor, with its Spikes node (the traps move it off, warning, on). */
	static GameObject Spikes(string iName, float iZ, string iTag)
	{
		GameObject go = Make(iName, null, -5, 0.05f, iZ, iTag);
		go.AddComponent<MeshRenderer>();
		go.AddComponent<BoxCollider>().size = new Vector3(2, 0.1f, 2);
		Make("Spikes", go).AddComponent<MeshRenderer>();
		return go;
	}

	static partial void PopulatePowerUpPickups()
	{
		PowerUpPickup("PowerUpSpeed", 16, GameplayStatus.GAMEPLAYMESSAGES.GPM_POWERUPSPEEDTAKEN, GameplayStatus.GAMEPLAYMESSAGES.GPM_POWERUPSPEEDEND);
		PowerUpPickup("PowerUpSilence", 20, GameplayStatus.GAMEPLAYMESSAGES.GPM_POWERUPSILENCETAKEN, GameplayStatus.GAMEPLAYMESSAGES.GPM_POWERUPSILENCEEND);
		PowerUpPickup("PowerUpInvisibility", 24, GameplayStatus.GAMEPLAYMESSAGES.GPM_POWERUPINVISIBILITYTAKEN, GameplayStatus.GAMEPLAYMESSAGES.GPM_POWERUPINVISIBILITYEND);
	}

	/** A spinning pickup (TakeableObjectAnimation, TT_POWERUP) whose PowerUp sends iTaken when the knight comes by, iEnd later. */
	static void PowerUpPickup(string iName, float iZ, GameplayStatus.GAMEPLAYMESSAGES iTaken, GameplayStatus.GAMEPLAYMESSAGES iEnd)
	{
		GameObject go = Make(iName, null, -7, 0.5f, iZ);
		go.AddComponent<MeshRenderer>();
		go.AddComponent<TakeableObjectAnimation>().m_fRotationSpeed = 90;
		Make("fake_AO", go, 0, -0.5f, 0).AddComponent<FakeAOBehaviour>();
		PowerUp cPowerUp = go.AddComponent<PowerUp>();
		cPowerUp.m_GPMTaken = iTaken;
		cPowerUp.m_GPMEnd = iEnd;
	}
}
