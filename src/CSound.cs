/*
 * Keeps a single sound player: the first instance becomes Instance and survives scene loads, and
 * any later copy destroys itself. All sounds go through one AudioSource; the music is clip 10
 * looping, and effects use PlayOneShot. Every play method returns early when bEnableSound is
 * false, and most also skip calls that come too close together.
 */
using UnityEngine;


public class CSound : MonoBehaviour {
	public static CSound Instance;
	
	public AudioClip[] soundList;
	AudioSource sfx;

	/// <summary>
	/// fLastPlayTime is shared by the collision, zombie and play methods; only the shoot sound has
	/// its own timer.
	/// </summary>
	float fLastPlayTime;
	float fLastShootPlayTime;

	public bool bEnableSound;

	void Awake(){

		if ( Instance == null){
			Instance = this; 
		}
		else if ( Instance != this){
			Destroy(gameObject);
			return;
		}


		sfx = GetComponent<AudioSource>();
		DontDestroyOnLoad(gameObject);
	}

	public void playbgm(){
		if (bEnableSound == false) {
			return;
		}
		sfx.clip =	soundList [10];
		sfx.volume = 0.5f;
		sfx.loop = true;
		sfx.Play ();
	}

	public void playCollisionSound(){
		if (bEnableSound == false) {
			return;
		}

		// Example: a call at 1.00 s plays, and another at 1.03 s is dropped.
		if (Time.time - fLastPlayTime < 0.05f) {
			return;
		}
		sfx.volume = 1f;
		sfx.PlayOneShot (soundList [2]);
		fLastPlayTime =  Time.time;
	}

	/// <summary>
	/// Has no minimum gap, but it still stamps fLastPlayTime, so a play() call within 0.03 s after
	/// it is dropped.
	/// </summary>
	public void playzombie(int idx){
		if (bEnableSound == false) {
			return;
		}

		sfx.volume = 1f;
		sfx.PlayOneShot (soundList [idx]);
		fLastPlayTime =  Time.time;
	}

	public void play(int idx){
		if (bEnableSound == false) {
			return;
		}

		if (Time.time - fLastPlayTime < 0.03f) {
			return;
		}
		sfx.volume = 1f;
		sfx.PlayOneShot (soundList [idx]);
		fLastPlayTime =  Time.time;
	}

	public void play(int idx,float volume){
		if (bEnableSound == false) {
			return;
		}

		if (Time.time - fLastPlayTime < 0.03f) {
			return;
		}
		// Volume belongs to the shared source, so it also applies to the looping music.
		sfx.volume = volume;
		sfx.PlayOneShot (soundList [idx]);
		fLastPlayTime = Time.time;
	}

	public void playShootSound(){
		if (bEnableSound == false) {
			return;
		}

		if (Time.time - fLastShootPlayTime < 0.09f) {
			return;
		}
		sfx.volume = 1f;
		sfx.PlayOneShot (soundList [8]);
		fLastShootPlayTime =  Time.time;
	}

	public void setEnableSound(bool enable ,bool playBGM)
	{
		bEnableSound = enable;
		if (bEnableSound == false) {
			// Turning sound off stops everything; turning it on restarts the music only when
			// playBGM is true.
			sfx.Stop ();
		} else {
			if( playBGM )
			{
				playbgm();
			}
		}
	}
    
    public void stopSound()
    {
        sfx.Stop();
    }


}//CSound
