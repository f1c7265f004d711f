/*
 * Drives the game's UI panels: a one-time typed intro, the end-of-game panel, the share strip,
 * store links and share text. A single instance is published through a static property, and
 * InputManager calls it when UI buttons are tapped. The end panel's tips image alpha records
 * whether an ad was ready, and InputManager later reads that alpha to decide whether to play a
 * video ad. Slides use DOTween or iTween, and most of them lock input for as long as the tween
 * runs.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.Advertisements;
using DG.Tweening;

public class Gui: MonoBehaviour {

	/// <summary>
	/// Assigned in Start, so instance returns null to any caller that runs before this component's
	/// Start.
	/// </summary>
	static Gui own;
	public float h;
	bool shareShow;
	public GameObject endObj;
	string app_no="APP_STORE_ID";
	
	public Text start_text;
	public static Gui instance {
		get{ return own;}	
	}
	
	
	void Start () {
		own=this;
	}


    public GameObject uiCanvas;
	/// <summary>
	/// FindChild searches only the direct children of uiCanvas, so deeper objects must be reached
	/// with a further FindChild on the result.
	/// </summary>
	public GameObject getUiComponent(string name){
        return uiCanvas.transform.FindChild(name).gameObject;
	}

	/// <summary>
	/// Skipped once the "help1" preference is 1; otherwise info1 is shown and eased to local x = 0
	/// over 2 seconds.
	/// </summary>
	void showHelp1() {
		if (PlayerPrefs.GetInt ("help1") == 1) {
			return;
		}
		Transform info1 = getUiComponent ("help").transform.FindChild ("info1");
		info1.gameObject.SetActive (true);
		info1.DOLocalMoveX (0, 2).SetEase (Ease.InQuad);
	}
	//使游戏开始时的文字出现
	IEnumerator startStr() {
		
		string str = "“蠢蠢人生大冒险”也没阻止你前来送死么？\n（这句话怎么这么熟）既然你这么有信心，\n" +
			"好吧！蠢蠢决定跟你疯下去，跟你来一炮\n不是冒险的冒险。。。";
		int len = str.Length;
		Debug.Log ("startStr len="+len);
		// Reveals two more characters every 0.2 seconds and plays a sound at each step; for a
		// 5-character string the visible lengths are 2, 4 and then Min(6,5) = 5.
		for (int i=0;i<len;i=i+2) {
			start_text.text=str.Substring(0,Mathf.Min(i+2,len));
			Sound.instance.soundAt(24,0.5f,0,true);
			yield return new WaitForSeconds(0.2f);
		}
		// Runs only after the whole text has been revealed, popping the title up to full vertical
		// scale with an elastic ease.
		start_text.transform.parent.FindChild ("title").DOScaleY (1, 2).SetEase(Ease.OutElastic);
		Sound.instance.soundAt (27, 0.5f, 0, true);
	}

	public void showStart(){
		// Setting "help" to 1 before anything else makes the intro appear on the first run only;
		// test mode skips it.
		if(!Game.instance.test && PlayerPrefs.GetInt("help",0)==0){
			PlayerPrefs.SetInt("help",1);
			GameObject help=getUiComponent("help").transform.FindChild("info").gameObject;
			
			help.SetActive(true);
			StartCoroutine(startStr());
			Game.delay_do(delegate
			             {
				// Slides the intro 1200 units left over 1 second and destroys it once the slide
				// finishes.
				help.transform.DOLocalMoveX(help.transform.localPosition.x-1200f,1).SetEase(Ease.Linear).OnComplete(delegate {
					Destroy(help);
				});
			},10);
		}
		// The current level loads whether or not the intro was shown.
		Game.instance.loadLevel(0);
	}
	

	public void showStartBt(){
		iTween.MoveTo(GameObject.FindWithTag("startBts"),iTween.Hash("y",-0.78f,"x",0f,"time",0.5f,"easeType","linear","delay",0.5f));
	}
	
	public void hideStartBt(){
		iTween.MoveTo(GameObject.FindWithTag("startBts"),iTween.Hash("y",-3.475f,"x",0f,"time",0.5f,"easeType","linear","delay",0f));

	}

	
	public void showEndInfo(){
		endObj.SetActive (true);
		Transform re_obj=endObj.transform.FindChild ("reStart");
		// The restart button appears only when levelNo is 1.
		if (Game.levelNo == 1) {
			re_obj.gameObject.SetActive (true);
		} else {
			re_obj.gameObject.SetActive (false);
		}

		//游戏结束时如果广告加载完成，使图片颜色变为彩色
		GameObject tips_obj = endObj.transform.FindChild ("tips").gameObject;
		tips_obj.SetActive (true);
		// The alpha works as a flag: 1 means an ad was ready, 0.3 means not, and InputManager's
		// "tips" case checks for exactly 1.
		if (Advertisement.IsReady ()) {
			//变彩色
			tips_obj.GetComponent<Image>().color=Color.white;
		} else {
			tips_obj.GetComponent<Image>().color=new Color(1,1,1,0.3f);
		}

		float time = 1;
		// The ad is requested only after the 1-second slide-in completes, and input stays locked
		// for the same second.
		endObj.transform.DOLocalMoveX (0, time).SetEase (Ease.OutQuart).OnComplete (delegate {
			Game.instance.showAd();
		});
		
		InputManager.lockScreen (time);
		
		Transform gamecenter_obj=endObj.transform.FindChild("gameCenter");
		Transform rate_obj=endObj.transform.FindChild("rate");
		Transform share_obj=endObj.transform.FindChild("share");
		rate_obj.localPosition = new Vector2 (0, 0);
		gamecenter_obj.gameObject.SetActive(false);
		share_obj.gameObject.SetActive(false);
		
	}

	public void hideEndInfo(bool isRedo=true){
		float time = 1;

		// Slides the panel back off to x = 1400, which is the reverse of the slide-in to 0.
		endObj.transform.DOLocalMoveX(1400,time).SetEase(Ease.InQuart);
		if (isRedo) {
			// Passing false slides the panel out without reloading the current level.
			Game.instance.loadLevel (0);
		}
		InputManager.lockScreen (time);

	}

	


	public void showShare () {
		shareShow = true;

		GameObject itemObj = GameObject.FindGameObjectWithTag("shareItems");
		iTween.MoveBy(itemObj, iTween.Hash("y", 1.1f, "time", 0.5f, "easeType", "linear", "delay", 0f));
	}


	public void hideShare () {
		// The guard keeps the strip from moving down by 1.1 when it is not currently raised.
		if(!shareShow){
			return;
		}
		shareShow=false;
		GameObject itemObj = GameObject.FindGameObjectWithTag("shareItems");
		iTween.MoveBy(itemObj,iTween.Hash("y", -1.1f,  "time", 0.5f, "easeType", "linear", "delay", 0f));
	}

	public void showGameCenter(){
	}

	public void hideGameCenter(){
	}
	
	public string getAppUrl_str(){
		return "https://itunes.apple.com/cn/app/id" + app_no + "?ls=1&mt=8";
	}

	public void toAppPage () {

		Application.OpenURL(getAppUrl_str());
	}

	public void toReview () {

		Debug.Log("toReview");
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game");
	}

	public string getShare_text () {
		if(Game.instance.isChina()){
			return "#蠢蠢纸片大冒险(非AR版)#，又一个节操碎地无下限低Low游戏！";
		}
		
		
		return "Help!The game is hang Dad,Who can help me:"+getAppUrl_str();
	}

	
    public void buttonDown(Transform button) {
		// The scale multiplies on every call, so two presses without a reset leave the button at
		// 0.64 of its size.
		button.localScale *= 0.8f;
		
    }
	
	
	
}
