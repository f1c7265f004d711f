/*
 * Runs level-specific scripted reactions when this prop touches or overlaps named objects, picking
 * the level from Game.levelNo and ignoring all contact once Game.state is end. Reactions chain
 * DOTween moves with Game.delay_do callbacks, and some touched objects are renamed so later
 * contacts no longer match.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class Prop : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	void OnCollisionEnter2D(Collision2D obj){
		if (Game.state == Game.States.end)
			return;

		switch (Game.levelNo)
		{
		case 0:
			switch (obj.gameObject.name)
			{
			case "coin":
				obj.gameObject.SetActive (false);
				// Stops any running tween on this prop so the new slide is the only one moving it.
				transform.DOKill ();
				float dt = 2;
				gameObject.GetComponent<SpriteRenderer> ().flipX=false;
				transform.DOMoveX (10, dt).SetRelative ().OnComplete (() => {
					gameObject.SetActive (false);
				});
				Sound.instance.soundAt(7);
				// Runs after the 2-second slide; the m1 swap waits a further getSaidTime(said8,1),
				// and input is then locked for getSaidTime(said8,-1).
				Game.delay_do (() => {
					var player=Game.instance.player;
					var said8=player.getLevelObj("lau8").transform;
					Game.instance.showSaid(said8);
					Sound.instance.soundAt(23);
					var m0=player.getLevelObj("m0_bt");
					m0.transform.eulerAngles=new Vector3(0,0,-180);
					Game.delay_do (() => {
						m0.SetActive(false);
						var m1=player.getLevelObj("m1");
						m1.SetActive(true);
						InputManager.lockScreen(Game.instance.getSaidTime(said8,-1));
						// With 1000 yoyo loops, m1 shuttles 10 units back and forth, starting
						// after a 3-second delay.
						m1.transform.DOMoveX(10,2).SetLoops(1000,LoopType.Yoyo).SetDelay(3);
					}, Game.instance.getSaidTime(said8,1));
				}, dt);
				break;
			}
			break;
		case 3:
			break;

		}

	}
	void OnTriggerEnter2D(Collider2D obj){
		if (Game.state == Game.States.end)
			return;

		switch (Game.levelNo)
		{
		case 3:
			switch (obj.gameObject.name)
			{
			case "m0":
				var player=Game.instance.player;
				var m0=player.getLevelObj("m0");
				// Left of x 5.6, m0 jumps up 3 units in 0.2 seconds and drops back after 1 second;
				// otherwise the touched object slides off and the win screen follows.
				if(Game.instance.player.transform.position.x<5.6f)
				{
					float dis=3,t=0.2f;
					m0.transform.DOMoveY(dis,t).SetRelative();
					Game.delay_do(()=>{
						m0.transform.DOMoveY(-dis,t).SetRelative();
						Game.instance.showSaid(Game.instance.player.getLevelObj("lau3").transform,true);
					},1);
					Sound.instance.soundAt(14);
				}else{
					Sound.instance.soundAt(15);
					obj.transform.DOMoveX (10, 2).SetEase(Ease.Linear).SetRelative().OnComplete(()=>{
						obj.gameObject.SetActive(false);
						Game.instance.showWin();
					});
				}
				// Renaming keeps this case from firing again for the same object.
				obj.gameObject.name="m0_";
				break;
			}
			break;
		case 5:
			switch(obj.gameObject.name)
			{
			case "g3":
				var player=Game.instance.player;
				player.g3Down_l5();
				player.getLevelObj("pig").GetComponent<SpriteRenderer>().enabled=false;
				Game.instance.showSaid(player.getLevelObj("lau3").transform);

				player.getLevelObj("p3").SetActive(false);
				player.getLevelObj("lau1").SetActive(true);
				obj.gameObject.name="g3_";
				break;
			}
			break;
		}
			
	}
	void win(){
		gameObject.SetActive(false);
	}
	/// <summary>
	/// Replays the speech, sound and m1 swap that the level 0 coin case schedules, without the coin
	/// slide or its 2-second wait.
	/// </summary>
	static void showDonghua(){
		
		var player=Game.instance.player;
		var said8=player.getLevelObj("lau8").transform;
		Game.instance.showSaid(said8);
		Sound.instance.soundAt(23);
		var m0=player.getLevelObj("m0_bt");
		m0.transform.eulerAngles=new Vector3(0,0,-180);
		Game.delay_do (() => {
			m0.SetActive(false);
			var m1=player.getLevelObj("m1");
			m1.SetActive(true);
			InputManager.lockScreen(Game.instance.getSaidTime(said8,-1));
			m1.transform.DOMoveX(10,2).SetLoops(1000,LoopType.Yoyo).SetDelay(3);
		}, Game.instance.getSaidTime(said8,1));
	}
}
