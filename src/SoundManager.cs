/*
 * Loads background and effect clips from Resources into dictionaries keyed by clip name, and plays
 * them through one background AudioSource and a pool of 20 effect sources, all added to this
 * GameObject. Awake publishes the component through the static instance and builds everything
 * before any play call can run. An effect goes to the first source that is neither playing nor
 * held by a pause. pauseAllSfx records the paused sources and their times in two parallel lists;
 * playSfx resumes them and then empties both lists, so the two calls work as a pair. Playback
 * follows the sound-on flags read from GameInfo.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoundManager : MonoBehaviour {

	/// <summary>
	/// Keys are each clip's asset name, not its load path, and Dictionary.Add throws on a repeated
	/// key, so two loaded clips must never share a name.
	/// </summary>
	private Dictionary<string, AudioClip> sfxClips;

	private Dictionary<string, float> sfxVolumes;
	/// <summary>
	/// Holds the background clips by name; playBg and playEraBG look them up with fixed names such
	/// as "TR Main Menu" and "JE_BG_Sound".
	/// </summary>
	private Dictionary<string, AudioClip> bgClips;


	public static SoundManager instance;
	private AudioSource bgSource;
	private AudioSource[] sfxSource;

	/// <summary>
	/// Parallel to m_audioTime: entry i of m_audioTime is the playback time that source m_index[i]
	/// had when it was paused.
	/// </summary>
	List<int> m_index = new List<int>();
	List<float> m_audioTime = new List<float>();
	// Use this for initialization
	void Awake () {
		// Each SoundManager that wakes overwrites instance, so the one that woke most recently is
		// the one that other code reaches.
		instance = this;
		Init ();
	}

	void Init()
	{
		LoadBg ();
		LoadSfx ();
		//bg_sound
		bgSource = gameObject.AddComponent<AudioSource>();
		//sfx_sound
		sfxSource = new AudioSource[20];
		// The pool size caps overlapping effects at 20; when all sources are playing or held by a
		// pause, a further request plays nothing.
		for(int i = 0; i < sfxSource.Length;i++)
		{
			sfxSource[i] = gameObject.AddComponent<AudioSource>();
		}
	}

	/// <summary>
	/// Stops the background and every effect source, but leaves the pause lists as they are.
	/// </summary>
	void stopAllSound()
	{
		bgSource.Stop ();
		for(int i = 0;i < sfxSource.Length ; i++)
		{
			sfxSource[i].Stop();
		}
	}


	void LoadBg(){
		bgClips = new Dictionary<string,AudioClip>();
	// If the asset is missing, the as-cast yields null and the .name access throws, which ends
	// loading and stops Init before any AudioSource is added.
	AudioClip bg_JESound = Resources.Load("Sound/BG/JE_BG_Sound") as AudioClip;
		bgClips.Add(bg_JESound.name, bg_JESound);
	AudioClip bg_RESound = Resources.Load("Sound/BG/RE_BG_Sound") as AudioClip;
		bgClips.Add(bg_RESound.name, bg_RESound);
	AudioClip bg_FESound = Resources.Load("Sound/BG/FE_BG_Sound") as AudioClip;
		bgClips.Add(bg_FESound.name, bg_FESound);
	AudioClip bg_NYCSound = Resources.Load("Sound/BG/NY_BG_Sound") as AudioClip;
		bgClips.Add(bg_NYCSound.name, bg_NYCSound);
	AudioClip bg_SESound = Resources.Load("Sound/BG/SE_BG_Sound") as AudioClip;
		bgClips.Add(bg_SESound.name, bg_SESound);

		// Stored under its asset name "TR Main Menu", which playBg uses as its lookup key.
		AudioClip bgmain = Resources.Load("Sound/BG/TR Main Menu") as AudioClip;
		bgClips.Add(bgmain.name, bgmain);

		AudioClip labexit = Resources.Load("Sound/BG/LabExit") as AudioClip;
		bgClips.Add(labexit.name, labexit);
	}

	void LoadSfx(){
		sfxClips = new Dictionary<string,AudioClip>();
		sfxVolumes = new Dictionary<string,float>();
		// Callers of playeSfxSound must pass this clip name, here "PowerUp", not the path.
		AudioClip powerUp = Resources.Load("Sound/Infinite Runner/PowerUp") as AudioClip;
		sfxClips.Add(powerUp.name, powerUp);

		//FE sound
		AudioClip FE_C_Track1_Slide_OBS = Resources.Load("Sound/SFX/FE/FE_C_Track1_Slide_OBS") as AudioClip;
		sfxClips.Add(FE_C_Track1_Slide_OBS.name, FE_C_Track1_Slide_OBS);
		AudioClip FE_Space_C_Slide_OBS = Resources.Load("Sound/SFX/FE/FE_Space_C_Slide_OBS") as AudioClip;
		sfxClips.Add(FE_Space_C_Slide_OBS.name, FE_Space_C_Slide_OBS);
		AudioClip FE_Space_Straight_Track3_Robo_OBS= Resources.Load("Sound/SFX/FE/FE_Space_Straight_Track3_Robo_OBS") as AudioClip;
		sfxClips.Add(FE_Space_Straight_Track3_Robo_OBS.name, FE_Space_Straight_Track3_Robo_OBS);
		AudioClip FE_SpcShpEntry_TrackDoor_OBS= Resources.Load("Sound/SFX/FE/FE_SpcShpEntry_TrackDoor_OBS") as AudioClip;
		sfxClips.Add(FE_SpcShpEntry_TrackDoor_OBS.name, FE_SpcShpEntry_TrackDoor_OBS);
		AudioClip FE_Straight_Track2_Car_OBS= Resources.Load("Sound/SFX/FE/FE_Straight_Track2_Car_OBS") as AudioClip;
		sfxClips.Add(FE_Straight_Track2_Car_OBS.name, FE_Straight_Track2_Car_OBS);
		AudioClip FE_Straight_Track_Jump_OBS= Resources.Load("Sound/SFX/FE/FE_Straight_Track_Jump_OBS") as AudioClip;
		sfxClips.Add(FE_Straight_Track_Jump_OBS.name, FE_Straight_Track_Jump_OBS);
		AudioClip ROBOT= Resources.Load("Sound/SFX/FE/ROBOT") as AudioClip;
		sfxClips.Add(ROBOT.name, ROBOT);
		AudioClip drop1 = Resources.Load("Sound/SFX/FE/drop_spaceship_01") as AudioClip;
		sfxClips.Add(drop1.name, drop1);	
		AudioClip drop2 = Resources.Load("Sound/SFX/FE/drop_spaceship_02") as AudioClip;
		sfxClips.Add(drop2.name, drop2);	
		AudioClip drop3 = Resources.Load("Sound/SFX/FE/drop_spaceship_03") as AudioClip;
		sfxClips.Add(drop3.name, drop3);	
		AudioClip drop4 = Resources.Load("Sound/SFX/FE/drop_spaceship_04") as AudioClip;
		sfxClips.Add(drop4.name, drop4);	


		//RE
		AudioClip RE_Mkt_S_Piler_OBS = Resources.Load("Sound/SFX/RE/RE_Mkt_S_Piler_OBS") as AudioClip;
		sfxClips.Add(RE_Mkt_S_Piler_OBS.name, RE_Mkt_S_Piler_OBS);
		AudioClip RE_Mkt_Straight_Cart_OBS= Resources.Load("Sound/SFX/RE/RE_Mkt_Straight_Cart_OBS") as AudioClip;
		sfxClips.Add(RE_Mkt_Straight_Cart_OBS.name, RE_Mkt_Straight_Cart_OBS);
		AudioClip RE_Mkt_T_gate_Anim_OBS= Resources.Load("Sound/SFX/RE/RE_Mkt_T_gate_Anim_OBS") as AudioClip;
		sfxClips.Add(RE_Mkt_T_gate_Anim_OBS.name, RE_Mkt_T_gate_Anim_OBS);
		AudioClip RE_V2_C_Jump_OBS= Resources.Load("Sound/SFX/RE/RE_V2_C_Jump_OBS") as AudioClip;
		sfxClips.Add(RE_V2_C_Jump_OBS.name, RE_V2_C_Jump_OBS);
		AudioClip RE_v2_Down_Slide_OBS= Resources.Load("Sound/SFX/RE/RE_v2_Down_Slide_OBS") as AudioClip;
		sfxClips.Add(RE_v2_Down_Slide_OBS.name, RE_v2_Down_Slide_OBS);
		AudioClip RE_v2_Straight1_Slide_OBS= Resources.Load("Sound/SFX/RE/RE_v2_Straight1_Slide_OBS") as AudioClip;
		sfxClips.Add(RE_v2_Straight1_Slide_OBS.name, RE_v2_Straight1_Slide_OBS);
		AudioClip RE_Soldier= Resources.Load("Sound/SFX/RE/soldier") as AudioClip;
		sfxClips.Add(RE_Soldier.name, RE_Soldier);

		AudioClip RE_Cart= Resources.Load("Sound/SFX/RE/cart break") as AudioClip;
		sfxClips.Add(RE_Cart.name, RE_Cart);

		//NE
		AudioClip NE_Cops= Resources.Load("Sound/SFX/NE/Cops") as AudioClip;
		sfxClips.Add(NE_Cops.name, NE_Cops);
		AudioClip NE_Cops_1= Resources.Load("Sound/SFX/NE/Cops_1") as AudioClip;
		sfxClips.Add(NE_Cops_1.name, NE_Cops_1);
		AudioClip NYC_C_Track_Slide_OBS= Resources.Load("Sound/SFX/NE/NYC_C_Track_Slide_OBS") as AudioClip;
		sfxClips.Add(NYC_C_Track_Slide_OBS.name, NYC_C_Track_Slide_OBS);
		AudioClip NYC_L_Track01_Jump_OBS= Resources.Load("Sound/SFX/NE/NYC_L_Track01_Jump_OBS") as AudioClip;
		sfxClips.Add(NYC_L_Track01_Jump_OBS.name, NYC_L_Track01_Jump_OBS);
		AudioClip NYC_Straight_Track_Skip_OBS= Resources.Load("Sound/SFX/NE/NYC_Straight_Track_Skip_OBS") as AudioClip;
		sfxClips.Add(NYC_Straight_Track_Skip_OBS.name, NYC_Straight_Track_Skip_OBS);
		AudioClip NYC_V2_End_Straight_Track_Jump_OBS= Resources.Load("Sound/SFX/NE/NYC_V2_End Straight_Track_Jump_OBS") as AudioClip;
		sfxClips.Add(NYC_V2_End_Straight_Track_Jump_OBS.name, NYC_V2_End_Straight_Track_Jump_OBS);
		AudioClip NYC_V2_Left_Track_Slide_OBS= Resources.Load("Sound/SFX/NE/NYC_V2_Left_Track_Slide_OBS") as AudioClip;
		sfxClips.Add(NYC_V2_Left_Track_Slide_OBS.name, NYC_V2_Left_Track_Slide_OBS);
		AudioClip NYC_V2_UP_Track_Tilt_OBS= Resources.Load("Sound/SFX/NE/NYC_V2_UP_Track_Tilt_OBS") as AudioClip;
		sfxClips.Add(NYC_V2_UP_Track_Tilt_OBS.name, NYC_V2_UP_Track_Tilt_OBS);

		//JE
		AudioClip DinoGrab= Resources.Load("Sound/SFX/JE/DINO GRAB") as AudioClip;
		sfxClips.Add(DinoGrab.name, DinoGrab);
		AudioClip FlyingDino= Resources.Load("Sound/SFX/JE/FLYING DINO") as AudioClip;
		sfxClips.Add(FlyingDino.name, FlyingDino);
		AudioClip DinoRoar= Resources.Load("Sound/SFX/JE/DinoRoar") as AudioClip;
		sfxClips.Add(DinoRoar.name, DinoRoar);
		AudioClip ManEatingPlant= Resources.Load("Sound/SFX/JE/ManEatingPlant") as AudioClip;
		sfxClips.Add(ManEatingPlant.name, ManEatingPlant);
		AudioClip RunDino= Resources.Load("Sound/SFX/JE/Running dino") as AudioClip;
		sfxClips.Add(RunDino.name, RunDino);
		AudioClip SmallDinosaur= Resources.Load("Sound/SFX/JE/SmallDinosaur") as AudioClip;
		sfxClips.Add(SmallDinosaur.name, SmallDinosaur);

		//SE
		AudioClip BrokenWall= Resources.Load("Sound/SFX/SE/broken wall") as AudioClip;
		sfxClips.Add(BrokenWall.name, BrokenWall);
		AudioClip Catapult= Resources.Load("Sound/SFX/SE/catapult") as AudioClip;
		sfxClips.Add(Catapult.name, Catapult);
		AudioClip RollingStone= Resources.Load("Sound/SFX/SE/rolling stone") as AudioClip;
		sfxClips.Add(RollingStone.name, RollingStone);
		AudioClip SwingStone= Resources.Load("Sound/SFX/SE/swing stone") as AudioClip;
		sfxClips.Add(SwingStone.name, SwingStone);
		AudioClip TreeBroken= Resources.Load("Sound/SFX/SE/Tree Broken") as AudioClip;
		sfxClips.Add(TreeBroken.name, TreeBroken);

		AudioClip ButtonClick= Resources.Load("Sound/SFX/Character/button_click") as AudioClip;
		sfxClips.Add(ButtonClick.name, ButtonClick);

		AudioClip CoinCollection= Resources.Load("Sound/SFX/Character/coin_collection") as AudioClip;
		sfxClips.Add(CoinCollection.name, CoinCollection);

		AudioClip CountdownBeep= Resources.Load("Sound/SFX/Character/countdown_beep") as AudioClip;
		sfxClips.Add(CountdownBeep.name, CountdownBeep);

		AudioClip DailyReward= Resources.Load("Sound/SFX/Character/daily_reward") as AudioClip;
		sfxClips.Add(DailyReward.name, DailyReward);

		AudioClip FallInPit= Resources.Load("Sound/SFX/Character/fall_in_pit") as AudioClip;
		sfxClips.Add(FallInPit.name, FallInPit);

		AudioClip HitIronGate= Resources.Load("Sound/SFX/Character/hit_iron_gate") as AudioClip;
		sfxClips.Add(HitIronGate.name, HitIronGate);

		AudioClip HitObject= Resources.Load("Sound/SFX/Character/hit_object") as AudioClip;
		sfxClips.Add(HitObject.name, HitObject);

		AudioClip HitWall= Resources.Load("Sound/SFX/Character/hit_wall") as AudioClip;
		sfxClips.Add(HitWall.name, HitWall);

		AudioClip HitWood= Resources.Load("Sound/SFX/Character/hit_wood") as AudioClip;
		sfxClips.Add(HitWood.name, HitWood);

		AudioClip Jump= Resources.Load("Sound/SFX/Character/jump") as AudioClip;
		sfxClips.Add(Jump.name, Jump);

		AudioClip Slide= Resources.Load("Sound/SFX/Character/slide") as AudioClip;
		sfxClips.Add(Slide.name, Slide);

		AudioClip Trip= Resources.Load("Sound/SFX/Character/trip") as AudioClip;
		sfxClips.Add(Trip.name, Trip);

		AudioClip Turn= Resources.Load("Sound/SFX/Character/turn") as AudioClip;
		sfxClips.Add(Turn.name, Turn);

		AudioClip Wash_Away= Resources.Load("Sound/SFX/Character/wash_away") as AudioClip;
		sfxClips.Add(Wash_Away.name, Wash_Away);

		AudioClip Girl_Die= Resources.Load("Sound/SFX/Character/girl die") as AudioClip;
		sfxClips.Add(Girl_Die.name, Girl_Die);

		// Looping is not set by the clip; it follows the loop argument given to playeSfxSound.
		AudioClip Steps = Resources.Load("Sound/SFX/Character/footsteps loopable") as AudioClip;
		sfxClips.Add(Steps.name, Steps);

		AudioClip FemalesTrip= Resources.Load("Sound/SFX/Character/trip female") as AudioClip;
		sfxClips.Add(FemalesTrip.name, FemalesTrip);

		AudioClip FemalesJump= Resources.Load("Sound/SFX/Character/jump female") as AudioClip;
		sfxClips.Add(FemalesJump.name, FemalesJump);
		
		AudioClip FallInPit_Female= Resources.Load("Sound/SFX/Character/female fall in pit") as AudioClip;
		sfxClips.Add(FallInPit_Female.name, FallInPit_Female);

		AudioClip HighScore = Resources.Load ("Sound/SFX/Character/highscore") as AudioClip;
		sfxClips.Add (HighScore.name, HighScore);

		AudioClip Crystal = Resources.Load ("Sound/SFX/Character/Crystal") as AudioClip;
		sfxClips.Add (Crystal.name, Crystal);

		AudioClip WoodSound = Resources.Load ("Sound/SFX/Character/Items") as AudioClip;
		sfxClips.Add (WoodSound.name, WoodSound);

		//UI Sound
		AudioClip GamerOver= Resources.Load("Sound/SFX/UI/gameover") as AudioClip;
		sfxClips.Add(GamerOver.name, GamerOver);

		// This clip is loaded from the BG folder but stored among the effects, so it plays through
		// the effect pool under the key "Lab intro3" and not through bgSource.
		AudioClip BeforeGamerOver= Resources.Load("Sound/BG/Lab intro3") as AudioClip;
		sfxClips.Add(BeforeGamerOver.name, BeforeGamerOver);
	}

	/// <summary>
	/// With effects off, the request is dropped. Otherwise the scan takes the lowest free index: if
	/// sources 0 and 1 are playing and 2 is held paused, the clip goes to source 3.
	/// </summary>
	public void playeSfxSound(string clipName , float volume = 1f ,bool loop = false)
	{
		if(GameInfo.Instance().getSfxOn())
		{
			for(int i = 0 ; i < sfxSource.Length; i++)
			{
				// A source paused with the game is not playing, but is kept for playSfx to resume.
				if(!sfxSource[i].isPlaying && !m_index.Contains(i))
					{
							// Reused sources keep their last playback position, so the time is
							// reset here before the new clip starts.
							sfxSource[i].time = 0;
						// An unknown clipName throws KeyNotFoundException, but only once a free
						// source has been found.
						sfxSource[i].clip = sfxClips[clipName];
					sfxSource[i].loop = loop;
					sfxSource[i].volume = volume;
						sfxSource[i].Play();
						break;
					}
			}
		}
	}


	
	
	/// <summary>
	/// The clip, loop and volume are assigned even when background sound is off, so a later
	/// unPauseEraBg plays the clip chosen here.
	/// </summary>
	public void playBgSound(string clipName , float volume)
	{
		stopBg();
		bgSource.clip = bgClips[clipName];
		bgSource.loop = true;
		bgSource.volume = volume;
		if(GameInfo.Instance().getBgOn())
		{
			bgSource.Play();
		}
	}

	public void stopBg()
	{
		bgSource.Stop ();
	}

	/// <summary>
	/// Entries build up across calls until playSfx clears them. If sources 0 and 4 are playing at
	/// 1.2 s and 0.3 s, m_index becomes [0, 4] and m_audioTime becomes [1.2, 0.3].
	/// </summary>
	public void pauseAllSfx() {
		for(int i=0; i<sfxSource.Length; i++) {
			if(sfxSource[i].isPlaying) {
				sfxSource[i].Pause();
				m_audioTime.Add(sfxSource[i].time);
				m_index.Add(i);
			}
		}
	}

	/// <summary>
	/// Resumes each recorded source at its stored time. Sources whose clip name contains
	/// "wash_away" stay paused, and once the lists are cleared they count as free for new effects.
	/// </summary>
	public void playSfx() {
		if(GameInfo.Instance().getSfxOn()) {
		for(int i=0; i<m_index.Count; i++) {
				// The null test comes first so that a source with no clip never has its name read;
				// such sources are still passed to Play.
				if(sfxSource[m_index[i]].clip == null || !sfxSource[m_index[i]].clip.name.Contains("wash_away"))
				{ 
						sfxSource[m_index[i]].Play();
						sfxSource[m_index[i]].time = m_audioTime[i];
				}
		}
		}
		// The lists are cleared even when effects are off, which releases every held source for
		// playeSfxSound without resuming it.
		m_index.Clear();
		m_audioTime.Clear();
	}

	/// <summary>
	/// Does not touch m_index, so stopped sources that were held by a pause stay excluded from
	/// playeSfxSound until playSfx runs.
	/// </summary>
	public void stopSfx() {
		for(int i=0; i<sfxSource.Length; i++) {
			sfxSource[i].Stop();
		}
	}

	public void pauseBg(){
		bgSource.Pause();
	}

	/// <summary>
	/// Switches to the main-menu clip without setting volume or loop, so the values from the last
	/// playBgSound call stay in effect.
	/// </summary>
	public void playBg(){
		if(GameInfo.Instance().getBgOn()) {
			bgSource.clip = bgClips["TR Main Menu"];
			bgSource.Play();
	}
}
	
	/// <summary>
	/// Plays whatever clip is currently assigned, which is the last one set by playBgSound or
	/// playBg.
	/// </summary>
	public void unPauseEraBg()
	{
		if (GameInfo.Instance().getBgOn() && bgSource != null) {
			bgSource.Play ();
		}
	}

	/// <summary>
	/// Maps the era from GameInfo to a background key at volume 0.5; an era with no case here
	/// leaves the background unchanged.
	/// </summary>
	public void playEraBG()
	{
		SectionManager.E_Era playerEra = GameInfo.Instance().getEra();
		switch(playerEra)
		{
		case SectionManager.E_Era.E_JURASSIC_ERA :
									playBgSound("JE_BG_Sound",0.5f);
									break;
		case SectionManager.E_Era.E_ROMAN_ERA :
									playBgSound("RE_BG_Sound",0.5f);
									break;
		case SectionManager.E_Era.E_FUTURISTIC_ERA :
									playBgSound("FE_BG_Sound",0.5f);
									break;
		case SectionManager.E_Era.E_NEWYORKCITY_ERA :
									playBgSound("NY_BG_Sound",0.5f);
									break;
		case SectionManager.E_Era.E_SVARTALFNEIM_ERA :
									playBgSound("SE_BG_Sound",0.5f);
									break;
		}
	}

	/// <summary>
	/// Stops every effect source but leaves the pause lists as they are.
	/// </summary>
	public void resetSfx()
	{
		for(int i = 0;i < sfxSource.Length ; i++)
		{
			sfxSource[i].Stop();
		}
	}
}
