// The enemies of the levels (see the layout at the top of LevelScenes.cs; all of it in the free area x -8..14, z 8..28):
// GuardsLevel: Skeleton1 patrols x 11.5 between z 10.5 and 24.5 (PPoint1, PPoint2, 2 s wait at each);
//   Skeleton2 keeps its post at (-2.5,0,21) looking -z at GuardWall (z 19.5, x -5..0), with PPointW/PPointE at the
//   wall's ends for the way round; a Puddle against the wall's south face (x -5..-3.5, z 17.5..18.5), the alarm
//   pickup MalusAllarm at (-6.5,0.5,13).
// BansheeLevel: EyeCamera at (-2.5,1.5,10.5) looking -x, Banshee at (6.5,0,18.5), JellyFish at (3.5,0,22.5).
// Both: HitEnemyFeedback and HitEnemyFeedbackParticle, the hit sprites the killing of an enemy plays.
using UnityEngine;

public static partial class Scenes
{
	static partial void PopulateGuardsLevel()
	{
		GameObject goWalls = Make("GuardWall");
		for (int i = 0; i < 5; i++) LevelWall(goWalls, i - 4.5f, 19.5f);
		GameObject goP1 = PatrolPoint("PPoint1", 11.5f, 10.5f), goP2 = PatrolPoint("PPoint2", 11.5f, 24.5f);
		PatrolPoint("PPointW", -7, 19.5f);
		PatrolPoint("PPointE", 2, 19.5f);

		PatrollingAIBehaviour cPatrol = Guard("Skeleton1", 11.5f, 10.5f, Vector3.forward, false).AddComponent<PatrollingAIBehaviour>();
		cPatrol.m_PatrolPath = new GameObject[] { goP1, goP2 };
		cPatrol.m_PatrolPathTiming = new float[] { 2, 2 };
		Guard("Skeleton2", -2.5f, 21, Vector3.back, true).AddComponent<StaticPatrollingAIBehaviour>();

		GameObject goPuddle = Make("Puddle", null, -4.25f, 0.05f, 18, "puddle");
		goPuddle.transform.localScale = new Vector3(1.5f, 0.1f, 1);
		goPuddle.AddComponent<MeshRenderer>();
		goPuddle.AddComponent<BoxCollider>();
		Make("MalusAllarm", null, -6.5f, 0.5f, 13, "malus_allarm").AddComponent<MeshRenderer>();
		HitFeedbacks();
	}

	static partial void PopulateBansheeLevel()
	{
		GameObject goEye = Make("EyeCamera", null, -2.5f, 1.5f, 10.5f);
		goEye.layer = 9;
		goEye.transform.forward = Vector3.left;
		goEye.AddComponent<Animation>().AddClip("idle_volo");
		goEye.AddComponent<EyeCameraAIBehaviour>();
		goEye.AddComponent<ConeDetection>();

		GameObject goBanshee = Make("Banshee", null, 6.5f, 0, 18.5f);
		goBanshee.layer = 9;
		Animation anBanshee = goBanshee.AddComponent<Animation>();
		anBanshee.AddClip("idle_statico");
		anBanshee.AddClip("idle_urlo");
		goBanshee.AddComponent<BansheeAIBehaviour>();
		goBanshee.AddComponent<BansheeChasing>();

		GameObject goJelly = Make("JellyFish", null, 3.5f, 0, 22.5f);
		goJelly.layer = 9;
		goJelly.AddComponent<MeshRenderer>();
		goJelly.AddComponent<JellyFishAIBehaviour>();
		HitFeedbacks();
	}

	/** A point of the patrol paths and of the guards' way finding (tag lvl_p): the rays look for it by name. */
	static GameObject PatrolPoint(string iName, float iX, float iZ)
	{
		GameObject go = Make(iName, null, iX, 1, iZ, "lvl_p");
		go.AddComponent<BoxCollider>().size = new Vector3(0.5f, 0.5f, 0.5f);
		return go;
	}

	/**
	 * A skeleton guard on layer 9 looking along iForward: vision cone, hearing, the investigation of a noise (its marker
	 * iName_ToReach, on the layer the knight's own rays skip), the chase, the balloon over its head. The caller adds how
	 * it keeps watch (PatrollingAIBehaviour or StaticPatrollingAIBehaviour, which take different clips).
	 */
	static GameObject Guard(string iName, float iX, float iZ, Vector3 iForward, bool iStatic)
	{
		GameObject go = Make(iName, null, iX, 0, iZ);
		go.layer = 9;
		go.transform.forward = iForward;
		Animation an = go.AddComponent<Animation>();
		foreach (string sClip in new string[] { "walk", "idle_guardia", "run", "idle_morte" }) an.AddClip(iStatic ? sClip : sClip + "_2");
		go.AddComponent<AudioSource>();
		SkeletonAIBehaviour cSkeleton = go.AddComponent<SkeletonAIBehaviour>();
		cSkeleton.m_acWalkingSound = new AudioClip { name = "skeleton_walk" };
		cSkeleton.m_acRunningSound = new AudioClip { name = "skeleton_run" };
		cSkeleton.m_acSuspectSound = new AudioClip { name = "skeleton_suspect" };
		cSkeleton.m_acAllarmSound = new AudioClip { name = "skeleton_allarm" };
		go.AddComponent<ConeDetection>();
		go.AddComponent<HearProtagonistAIBehaviour>();
		GameObject goToReach = Make(iName + "_ToReach", null, iX, -10, iZ);
		goToReach.layer = 2;
		goToReach.AddComponent<BoxCollider>().size = new Vector3(0.5f, 0.5f, 0.5f);
		go.AddComponent<SuspectAIBehaviour>().m_goToReach = goToReach;
		go.AddComponent<Chasing>();
		go.AddComponent<BalloonFeedbackBehaviour>();
		GameObject goBalloon = Make("BalloonFeedback", go, 0, 3, 0);
		goBalloon.AddComponent<MeshRenderer>();
		goBalloon.AddComponent<Animation>().AddClip("balloon");
		return go;
	}

	static void HitFeedbacks()
	{
		GameObject go = Make("HitEnemyFeedback");
		go.AddComponent<MeshRenderer>();
		go.AddComponent<Animation>().AddClip("hit");
		go.AddComponent<HitEnemyFeedback>();
		go = Make("HitEnemyFeedbackParticle");
		go.AddComponent<MeshRenderer>();
		go.AddComponent<ParticleSystem>();
		go.AddComponent<HitEnemyFeedbackParticle>();
	}
}
