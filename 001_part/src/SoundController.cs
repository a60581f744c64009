/*
 * Plays the game's sound effects and music from one component, with each clip set through a public
 * field. Effect methods add a new AudioSource to this GameObject on each call and remove it once
 * the clip's length has passed. Music methods first silence every AudioSource in the scene,
 * replace their own previous source and loop. Background music starts in Start, and the lower, up,
 * resume and stop methods only change its volume, without restarting it. The wind source is also
 * created in Start, so windSound and introSound both rely on Start having run first.
 */
using UnityEngine;
using System;
using System.Collections;
[Serializable]
public class SoundController : MonoBehaviour
{
	/// <summary>
	/// Snapshot of the AudioSources found by the latest StopAllAudio call; only that method writes
	/// it, and it is refilled on every call.
	/// </summary>
	private AudioSource[] allAudioSources;
	/// <summary>
	/// Each sound is a public clip, usually paired with a volume; the matching private AudioSource
	/// field holds the source made most recently for it. The one-shot methods read the clip's
	/// length, so the clip must be assigned before its method is called.
	/// </summary>
	public AudioClip hitCoin;
	public float hitCoinVolume= 1;
	private AudioSource hitCoinAudio;
	public AudioClip wind;
	public float windVolume= 0.3f;
	private AudioSource windAudio;
	public AudioClip jump;
	public float jumpVolume= 1;
	private AudioSource jumpAudio;
	public AudioClip cameraS;
	public float cameraVolume= 1;
	private AudioSource cameraAudio;
	public AudioClip applause;
	public float applauseVolume= 1;
	private AudioSource applauseAudio;
	public AudioClip lose;
	public float loseVolume= 1;
	private AudioSource loseAudio;
	public AudioClip glassBreak;
	public float glassBreakVolume= 1;
	private AudioSource glassBreakAudio;
	public AudioClip catapultSound;
	public float catapultSoundVolume= 1;
	private AudioSource catapultSoundAudio;
	public AudioClip click;
	public float clickVolume= 1;
	private AudioSource clickAudio;
	public AudioClip crackEgg;
	public float crackEggVolume= 1;
	private AudioSource crackEggAudio;
	public AudioClip BackgroundMusic;
	public float BackgroundMusicVolume= 0.1f;
	private AudioSource BackgroundMusicAudio;
	public AudioClip LevelMusic;
	public float LevelMusicVolume= 0.1f;
	private AudioSource LevelMusicAudio;
	public AudioClip freez;
	public float freezVolume= 1;
	private AudioSource freezAudio;
	public AudioClip dinoAppear;
	public float dinoAppearVolume= 0.4f;
	private AudioSource dinoAppearAudio;
	public AudioClip applause2;
	public float applause2Volume= 1;
	private AudioSource applause2Audio;
	private int i;
	public AudioClip mainMenu;
	public float mainMenuVolume= 1;
	private AudioSource mainMenuAudio;
	public AudioClip intro;
	public float introVolume= 1;
	private AudioSource introAudio;
	public AudioClip eggHatching;
	public float eggHatchingVolume= 1;
	private AudioSource eggHatchingAudio;
	public AudioClip rat;
	public float ratVolume= 1;
	private AudioSource ratAudio;
	public AudioClip blink;
	public float blinkVolume= 1;
	private AudioSource blinkAudio;
	public AudioClip qm;
	public float qmVolume= 1;
	private AudioSource qmAudio;
	public AudioClip teleport;
	public float teleportVolume= 1;
	private AudioSource teleportAudio;
	public AudioClip finalScene;
	public float finalSceneVolume= 1;
	private AudioSource finalSceneAudio;
	public AudioClip mommy;
	public float mommyVolume= 1;
	private AudioSource mommyAudio;
	public AudioClip rollingBall;
	public float rollingBallVolume= 1;
	private AudioSource rollingBallAudio;
	public AudioClip eggHatchingShorter;
	public float eggHatchingShorterVolume= 1;
	private AudioSource eggHatchingShorterAudio;
        
		public virtual void Awake (){
			}
		
		/// <summary>
		/// BackgroundMusicSound runs first, so BackgroundMusicAudio exists before introSound or any
		/// volume helper uses it.
		/// </summary>
		public virtual void Start (){
			BackgroundMusicSound ();
			// Made once and reused on every windSound call, so that coroutine must not start
			// before Start has run.
			windAudio = gameObject.AddComponent<AudioSource>();
			
		}
		
		public virtual void Update (){
			}
		
		//SOUND FUNCTIONS///////////////////////////////////////////////////////////////////////////////
		public virtual void lowerBGMusic (){
		        	// Ducks the looping music without stopping it, so its playback position is
		        	// kept; the check does nothing if no music source exists.
		        	if(BackgroundMusicAudio) BackgroundMusicAudio.volume = 0.1f;
					}
		    public virtual void upBGMusic (){
		        	// Back to the volume that BackgroundMusicSound gives the music.
		        	if(BackgroundMusicAudio) BackgroundMusicAudio.volume = 0.4f;
            	}
		
		/// <summary>
		/// Each one-shot method attaches a fresh AudioSource and plays on it. Repeated calls
		/// therefore overlap instead of cutting each other off, and the field keeps only the latest
		/// source. Each source is destroyed once its clip has played; a music method destroys its
		/// previous source.
		/// </summary>
		public virtual void coinSound (){
			hitCoinAudio = gameObject.AddComponent<AudioSource>();
			hitCoinAudio.loop=false;
			hitCoinAudio.playOnAwake=false;
			hitCoinAudio.clip=hitCoin;
			hitCoinAudio.volume = hitCoinVolume;
			hitCoinAudio.Play();
			// Destroy removes only the AudioSource component, not the GameObject, after
			// clip.length seconds, which matches playback at the default pitch of 1.
			Destroy(hitCoinAudio, hitCoin.length);
			}
		
		/// <summary>
		/// Needs StartCoroutine to run; each call restarts the single shared wind source and fades
		/// it out.
		/// </summary>
		public virtual IEnumerator  windSound (){
			float t=0;	
			windAudio.loop=false;
			windAudio.playOnAwake=false;
			windAudio.clip=wind;
			windAudio.Play();
			
			// t grows by the frame time, so the fade takes about one second at any frame rate; at
			// 60 frames per second t is near 0.5 after 30 frames and the volume is 0.5. The last
			// value set is just above 0, and the clip plays on at that level.
			for (; t < 1; t += Time.deltaTime*1) {
				windAudio.volume = Mathf.Lerp(1, 0, t);     
				yield return null; 
			}
			
			}
		
		public virtual void jumpSound (){
			jumpAudio = gameObject.AddComponent<AudioSource>();
			jumpAudio.loop=false;
			jumpAudio.playOnAwake=false;
			jumpAudio.clip=jump;
			jumpAudio.volume = jumpVolume;
			jumpAudio.Play();
			Destroy(jumpAudio, jump.length);
			}
		
		public virtual void knockSound (){
			crackEggAudio = gameObject.AddComponent<AudioSource>();
			crackEggAudio.loop=false;
			crackEggAudio.playOnAwake=false;
			crackEggAudio.clip=crackEgg;
			crackEggAudio.volume = crackEggVolume;
			crackEggAudio.Play();
			Destroy(crackEggAudio, crackEgg.length);
			}
		
		public virtual void dinoAppearSound (){
			dinoAppearAudio = gameObject.AddComponent<AudioSource>();
			dinoAppearAudio.loop=false;
			dinoAppearAudio.playOnAwake=false;
			dinoAppearAudio.clip=dinoAppear;
			dinoAppearAudio.volume = dinoAppearVolume;
			dinoAppearAudio.Play();
			Destroy(dinoAppearAudio, dinoAppear.length);
			}
		
		public virtual void StopAllAudio (){
			// Finds the active AudioSources in the loaded scenes, this component's own included,
			// so the current music is stopped as well.
			allAudioSources = UnityEngine.Object.FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
			foreach (AudioSource ua in allAudioSources) {
        		// Stop only halts playback; one-shot sources stay attached until their timed
        		// Destroy, and music sources until their method replaces them.
        		ua.Stop();
   					}
			}
		
		public virtual void applauseSound (){
			applauseAudio = gameObject.AddComponent<AudioSource>();
			applauseAudio.loop=false;
			applauseAudio.clip=applause;
			applauseAudio.volume = applauseVolume;
			applauseAudio.Play();
			Destroy(applauseAudio, applause.length);
			}
		
		public virtual void loseSound (){
			loseAudio = gameObject.AddComponent<AudioSource>();
			loseAudio.loop=false;
			loseAudio.clip=lose;
			loseAudio.volume = loseVolume;
			loseAudio.Play();
			Destroy(loseAudio, lose.length);
			}
		
		public virtual void glassBreakSound (){
			glassBreakAudio = gameObject.AddComponent<AudioSource>();
			glassBreakAudio.loop=false;
			glassBreakAudio.clip=glassBreak;
			glassBreakAudio.volume = glassBreakVolume;
			glassBreakAudio.Play();
			Destroy(glassBreakAudio, glassBreak.length);
			}
		
		public virtual void clickSound (){
			clickAudio = gameObject.AddComponent<AudioSource>();
			clickAudio.loop=false;
			clickAudio.playOnAwake=false;
			clickAudio.clip=click;
			clickAudio.volume = clickVolume;
			clickAudio.Play();
			Destroy(clickAudio, click.length);
			}
		
		public virtual void BackgroundMusicSound (){
			// All sound is silenced first so only the new track is heard; destroying the old music
			// source keeps repeated calls to one looping source.
			StopAllAudio ();
			if(BackgroundMusicAudio) Destroy(BackgroundMusicAudio);
			BackgroundMusicAudio = gameObject.AddComponent<AudioSource>();
			BackgroundMusicAudio.loop=true;
			BackgroundMusicAudio.clip=BackgroundMusic;
			BackgroundMusicAudio.volume = 0.4f;
			BackgroundMusicAudio.Play();
            }
		
		public virtual void LevelMusicSound (){
			// StopAllAudio halts the background music but leaves its source attached; only
			// BackgroundMusicSound restarts it, since the volume helpers do not call Play.
			StopAllAudio ();
			if(LevelMusicAudio) Destroy(LevelMusicAudio);
			LevelMusicAudio = gameObject.AddComponent<AudioSource>();
			LevelMusicAudio.loop=true;
			LevelMusicAudio.clip=LevelMusic;
			LevelMusicAudio.volume = 1;
			LevelMusicAudio.Play();
			}
		
		public virtual void resumeBGMusic (){
	        	if(BackgroundMusicAudio) BackgroundMusicAudio.volume = 0.4f;
				}
		     public virtual void stopBGMusic (){
		        // Mutes by volume instead of stopping, so resumeBGMusic brings the same loop back
		        // at 0.4 from its current position.
		        if(BackgroundMusicAudio) BackgroundMusicAudio.volume = 0;
				}
		
		public virtual void freezSound (){
			freezAudio = gameObject.AddComponent<AudioSource>();
			freezAudio.loop=false;
			freezAudio.playOnAwake=false;
			freezAudio.clip=freez;
			freezAudio.volume = freezVolume;
			freezAudio.Play();
			Destroy(freezAudio, freez.length);
			}
		
		public virtual void applause2Sound (){
			applause2Audio = gameObject.AddComponent<AudioSource>();
			applause2Audio.loop=false;
			applause2Audio.clip=applause2;
			applause2Audio.volume = 1;
			applause2Audio.Play();
			Destroy(applause2Audio, applause2.length);
			}
		
		public virtual void cameraSound (){
			cameraAudio = gameObject.AddComponent<AudioSource>();
			cameraAudio.loop=false;
			cameraAudio.playOnAwake=false;
			cameraAudio.clip=cameraS;
			cameraAudio.volume = cameraVolume;
			cameraAudio.Play();
			Destroy(cameraAudio, cameraS.length);
			}
		
		public virtual void catapultSounds (){
			catapultSoundAudio = gameObject.AddComponent<AudioSource>();
			catapultSoundAudio.loop=false;
			catapultSoundAudio.clip=catapultSound;
			catapultSoundAudio.volume = catapultSoundVolume;
			catapultSoundAudio.Play();
			Destroy(catapultSoundAudio, catapultSound.length);
			}
		
		public virtual void introSound (){
			// BackgroundMusicAudio is read without a check, so this call must come after Start,
			// which creates it.
			BackgroundMusicAudio.Stop();
			StopAllAudio ();
			// Unlike the effects, the intro source has no timed Destroy; it stays until the next
			// introSound call replaces it.
			if(introAudio) Destroy(introAudio);
			introAudio = gameObject.AddComponent<AudioSource>();
			introAudio.loop=false;
			introAudio.clip=intro;
			introAudio.volume = 0.6f;
			introAudio.Play();
			
			}
		
		public virtual void lowerIntroSound (){
			// introAudio is set only by introSound, so that method must have run first.
			introAudio.volume = 0.99f;
			
			}
		
		public virtual void eggHatchingSound (){
			eggHatchingAudio = gameObject.AddComponent<AudioSource>();
			eggHatchingAudio.loop=false;
			eggHatchingAudio.clip=eggHatching;
			eggHatchingAudio.volume = eggHatchingVolume;
			eggHatchingAudio.Play();
			Destroy(eggHatchingAudio, eggHatching.length);
			}
		
		public virtual void ratSound (){
			ratAudio = gameObject.AddComponent<AudioSource>();
			ratAudio.loop=false;
			ratAudio.clip=rat;
			ratAudio.volume = ratVolume;
			ratAudio.Play();
			Destroy(ratAudio, rat.length);
			}
		
		public virtual void blinkSound (){
			blinkAudio = gameObject.AddComponent<AudioSource>();
			blinkAudio.loop=false;
			blinkAudio.clip=blink;
			blinkAudio.volume = blinkVolume;
			blinkAudio.Play();
			Destroy(blinkAudio, blink.length);
			}
		
		public virtual void qmSound (){
			qmAudio = gameObject.AddComponent<AudioSource>();
			qmAudio.loop=false;
			qmAudio.clip=qm;
			qmAudio.volume = qmVolume;
			qmAudio.Play();
			Destroy(qmAudio, qm.length);
			// Pitch is raised after Play, so the clip plays 1.5 times as fast: a 3-second clip
			// ends after 2 seconds, while its source is still removed at the 3-second mark set
			// above.
			qmAudio.pitch=1.5f;
			}
		
		public virtual void teleportSound (){
			teleportAudio = gameObject.AddComponent<AudioSource>();
			teleportAudio.loop=false;
			teleportAudio.clip=teleport;
			teleportAudio.volume = teleportVolume;
			teleportAudio.Play();
			Destroy(teleportAudio, teleport.length);
			}
		
		public virtual void finalSceneSound (){
			StopAllAudio ();
			// Stops every source and replaces its own previous one, then loops at finalSceneVolume
			// until something stops it.
			if(finalSceneAudio) Destroy(finalSceneAudio);
			finalSceneAudio = gameObject.AddComponent<AudioSource>();
			finalSceneAudio.loop=true;
			finalSceneAudio.clip=finalScene;
			finalSceneAudio.volume = finalSceneVolume;
			finalSceneAudio.Play();
			}
		
		public virtual void mommySound (){
			mommyAudio = gameObject.AddComponent<AudioSource>();
			mommyAudio.loop=false;
			mommyAudio.clip=mommy;
			mommyAudio.volume = mommyVolume;
			mommyAudio.Play();
			Destroy(mommyAudio, mommy.length);
			}
		
		public virtual void rollingBallSound (){
			rollingBallAudio = gameObject.AddComponent<AudioSource>();
			rollingBallAudio.loop=false;
			rollingBallAudio.clip=rollingBall;
			rollingBallAudio.volume = rollingBallVolume;
			rollingBallAudio.Play();
			Destroy(rollingBallAudio, rollingBall.length);
			}
		
		public virtual void eggHatchingShorterSound (){
			eggHatchingShorterAudio = gameObject.AddComponent<AudioSource>();
			eggHatchingShorterAudio.loop=false;
			eggHatchingShorterAudio.clip=eggHatchingShorter;
			eggHatchingShorterAudio.volume = eggHatchingShorterVolume;
			eggHatchingShorterAudio.Play();
			Destroy(eggHatchingShorterAudio, eggHatchingShorter.length);
			}
		
	}
