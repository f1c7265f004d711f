/*
 * Plays clips from sounds on a chosen AudioSource, with source 3 used for background music.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class Sound: MonoBehaviour{
	private static Sound own;
	public Sound(){
	}
	public static Sound instance{get{ return own;}}

	public AudioClip[] sounds;
	public AudioSource[] auSources;
	// Use this for initialization
	void Start () {
		own = this;
	}
	
	public void soundAt(int index,float vol=0.5f,int sourceIndex=0,bool reStart=true){
		var auSource= auSources[sourceIndex];
		// With reStart false, a clip already playing on that source is left alone instead of being
		// replaced.
		if (!reStart) {
			if (auSource.isPlaying)return;
		}
		auSource.volume = vol;
		auSource.clip = sounds[index];
		auSource.Play ();
	}
	public void stopSound_bc()
	{//background stop
		auSources[3].Stop();
	}
	public void sound_bc(int index,float t=0,bool loop=true){
		auSources[3].loop=loop;
		// A t of 0 plays at once; any other t starts play t seconds later through Game.delay_do.
		if(t==0)
			soundAt(index,0.5f,3,false);
		else{
			Game.delay_do(()=>{
				soundAt(index,0.5f,3,false);
			},t);
		}
	}
}
