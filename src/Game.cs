using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using GoogleMobileAds;
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;

public class Game: MonoBehaviour {
	static Game own;
	public static Game instance {
		get{ return own;}
	}
	public enum States {playing, end}
	public static States state;
	public static int levelNo;

	public bool test;
	public Player player;
	public GameObject level_obj;
	public GameObject win_obj;
	public Text pic_url;
	// The scene's level templates, one a level.
	public GameObject[] levels;
	Vector3 player_pt;
	List<Transform> saids = new List<Transform>();
	IGoogleMobileAdsInterstitialClient interstitial;

	void Start () {
		own = this;
		levelNo = 0;
		player_pt = player.transform.position;
		interstitial = new InterstitialClient();
		interstitial.CreateInterstitialAd("INTERSTITIAL_AD_UNIT_ID");
		interstitial.LoadAd(new AdRequest());
	}

	public static void delay_do(System.Action action, float time){
		own.StartCoroutine(delay(action, time));
	}
	static IEnumerator delay(System.Action action, float time){
		yield return new WaitForSeconds(time);
		action();
	}

	/// <summary>
	/// A step from the current level: 0 loads it again, 1 loads the next.
	/// </summary>
	public void loadLevel(int step){
		levelNo += step;
		if (level_obj != null) Destroy(level_obj);
		level_obj = Instantiate(levels[levelNo]);
		player.transform.position = player_pt;
		state = States.playing;
	}

	public void showWin(){
		state = States.end;
		win_obj.SetActive(true);
	}

	public bool isChina(){
		return Application.systemLanguage == SystemLanguage.Chinese;
	}

	// Shows the interstitial when one is loaded, then loads the next.
	public void showAd(){
		if (interstitial.IsLoaded()) {
			interstitial.ShowInterstitial();
			interstitial.LoadAd(new AdRequest());
		}
	}

	public void showVideoAd(){
		Advertisement.Show();
	}

	public void playerAni(string name){
		player.GetComponent<Animator>().Play(name);
	}

	/// <summary>
	/// Shows a speech bubble and keeps it; with hide it hides again after getSaidTime(said, 0).
	/// </summary>
	public void showSaid(Transform said, bool hide=true){
		said.gameObject.SetActive(true);
		saids.Add(said);
		if (hide) {
			delay_do(delegate {
				said.gameObject.SetActive(false);
			}, getSaidTime(said, 0));
		}
	}

	// 0.1 s for each character of the bubble's text, plus add.
	public float getSaidTime(Transform said, float add){
		return said.GetComponent<Text>().text.Length * 0.1f + add;
	}

	public void cleanLau(){
		foreach (Transform said in saids) said.gameObject.SetActive(false);
		saids.Clear();
	}

	public void toUpAn_l2(){
		player.getLevelObj("m0").transform.DOMoveY(3, 1).SetRelative();
	}

	public void tapBall_l3(){
		player.getLevelObj("ball").GetComponent<Rigidbody2D>().gravityScale = 1;
	}

	public void bt_l4(){
		player.getLevelObj("m0").transform.DOMoveY(-3, 1).SetRelative();
	}
}
