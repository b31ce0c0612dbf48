/*
 * Handles a player falling into a pit in the track. When the Player layer enters the trigger, it
 * plays a fall sound and the Fall animation, pauses the game, stops player updates and camera
 * placement, and pushes the player along its own down axis for one second. The bullet power-up,
 * god mode, transition and countdown states skip all of this.
 */
using UnityEngine;
using System.Collections;

public class BrokenTrackDeath : MonoBehaviour {

    public static BrokenTrackDeath instance;
    /// <summary>
    /// Set by the trigger and cleared by StopForce; while true, Update moves the player along -up
    /// at 20 units per second.
    /// </summary>
    private bool m_applyForce;
	void Awake () {
        instance = this;
	}
	
	void Start () {
	
	}
    void Update() {
        if (m_applyForce) {
            PlayerController.instance.transform.Translate(-PlayerController.instance.transform.up * Time.deltaTime * 20);
        }
    }
    void OnTriggerEnter(Collider other) {
        if ((PowerUpController.instance.getActivePowerUp() == PowerType.E_SpeedingBullet)
            || (Revival.instance.m_gamePlayState == Revival.GamePlayState.E_GodMode)
            || (Revival.instance.m_gamePlayState == Revival.GamePlayState.E_Transition) || (Revival.instance.m_gamePlayState == Revival.GamePlayState.E_Countdown)) {
            return;
        }

        if (other.gameObject.layer == LayerMask.NameToLayer("Player")) {

            // Skipped during backward death, so a player already dying that way is not pulled into
            // a fall.
            if (PlayerAnimation.instance.getAnimationState() != PlayerAnimation.PlayerAnimationState.E_BACKWARDDEATH) {

                if (GameInfo.Instance().getSelectedCharacter() == 1)
                    SoundManager.instance.playeSfxSound("female fall in pit", 0.3f);
                else
                    SoundManager.instance.playeSfxSound("fall_in_pit", 0.3f);

                // The Fall animation is restarted only when it is not already playing, so a second
                // trigger does not reset it.
                if(!PlayerAnimation.instance.isAnimPlaying("Fall")){
                PlayerAnimation.instance.stopAnim();
                PlayerAnimation.instance.ChangeAnimationState(PlayerAnimation.PlayerAnimationState.E_FALL);
                }

                if (GameInfo.Instance().getEra() == SectionManager.E_Era.E_FUTURISTIC_ERA) {
                    ChaseController.instance.setBTTonPlatform();
                }
                GameManager.instance.pauseGame(true);
                PlayerController.instance.stopPlayerUpdate = true;
                m_applyForce = true;
                CameraMovement.instance.setCameraState(CameraMovement.CAMERA_STATE.NONE);
                // Started by name, so the string must match the coroutine's method name.
                StartCoroutine("StopForce" );
            }
        }
    }

    IEnumerator StopForce() {
        // After one second, player updates resume and the push stops. The game stays paused and
        // the camera state stays NONE here.
        yield return new WaitForSeconds(1f);
        PlayerController.instance.stopPlayerUpdate = false;
        m_applyForce = false;
    }
}
