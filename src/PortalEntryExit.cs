/*
 * Drives the portal sequence from four trigger volumes told apart by their object names, and each
 * reacts only to a collider whose name contains Scientist. Entering the start portal puts the run
 * into portal mode: skybox 5, a shorter far clip, wider slots, the skydiving animation, paused
 * music, any power-up dropped and spawn counters cleared. Leaving through the exit start portal
 * reverses this and restores era music, and the two end portals fade the camera out. The four
 * checks are independent ifs, so an object whose name matched several of them would run each
 * block.
 */
using UnityEngine;

public class PortalEntryExit : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {

	}

	void OnTriggerEnter(Collider _obj)
	{
		if (AssetBundleManager.Instance().isDebug)
		{
			MyDebug.Log("Portal Collider : "+_obj + "\tGameObject : " + this.gameObject.name);
		}
		if (this.gameObject.name.Contains("Entry_Start_Portal") && (_obj.name.Contains("Scientist")))
		{
			GameInfo.Instance().setCrystal(0);
			PlayerController.instance.setCharacterColliderHeighthalf(false);
			RenderSettings.skybox = AssetBundleManager.Instance().m_skybox[5];
			// Far clip 240 and slot distance 4 hold only while in the portal. The exit start
			// portal restores CameraMovement.farClip and slot distance 2.
			CameraMovement.instance.camera.farClipPlane = 240f;
			InfiniteObjectGenerator.instance.slotDistance = 4f;

			CameraFade.instance.fadeIn(true);
			PlayerAnimation.instance.ChangeAnimationState(PlayerAnimation.PlayerAnimationState.E_SKYDIVING, true, null);
			PlayerController.instance.m_isInPortal = true;
			SoundManager.instance.pauseBg();
			Achievements.Instance().reset();
			PowerUpController.instance.deactivatePowerUp();
			ChaseController.instance.setAgentinScreen(false);
			ChaseController.instance.setBttDist(17f, 1f, true);

			EraSelection.instance.ResetAchievementCoinsDistance();
			DataManager.instance.crystalSpawnDist = 0;
		}

		if (this.gameObject.name.Contains("Entry_End_Portal")  && (_obj.name.Contains("Scientist")))
		{
			CameraFade.instance.fadeOut(true);
		}

		if (this.gameObject.name.Contains("Exit_Start_Portal") && (_obj.name.Contains("Scientist")))
		{
			CameraMovement.instance.camera.farClipPlane = CameraMovement.instance.farClip;
			CameraFade.instance.fadeIn(true);
			InfiniteObjectGenerator.instance.slotDistance = 2f;
			PlayerController.instance.changeSlots(SlotPosition.Center);
			PlayerAnimation.instance.ChangeAnimationState(PlayerAnimation.PlayerAnimationState.E_RUN, true, null);
			PlayerController.instance.m_isInPortal = false;
			// Re-applies the current era rather than changing it.
			GameInfo.Instance().setEra(GameInfo.Instance().getEra());
			Achievements.Instance().reset();
			SoundManager.instance.playEraBG();
			EraSelection.instance.ResetAchievementCoinsDistance();
			DataManager.instance.crystalSpawnDist = 0;
			ObjectivesManager.Instatnce.setRandomObjective();
		}

		if (this.gameObject.name.Contains("Exit_End_Portal") && (_obj.name.Contains("Scientist")))
		{
			CameraFade.instance.fadeOut(true);
			RenderSettings.skybox = AssetBundleManager.Instance().m_skybox[(int)GameInfo.Instance().getEra()];
			IngameObjectiveController.Instance.startObjectiveWork();
		}
	}
}
