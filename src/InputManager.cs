/*
 * Handles single-finger taps by raycasting into the "touch" physics layer and dispatching on the
 * hit object's name, either to Game and Gui or to inline tween and delay sequences. A static
 * timer, counted in fixed steps, blocks clicks through isLock until FixedUpdate counts it down to
 * zero. Any code can extend the lock with lockScreen. At Start it sorts the screen into one of
 * three device classes by aspect ratio and shifts the playing buttons to match. Touches are read
 * only in levels 0, 3 and 4, and test mode adds a T key that triggers level actions.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;

public class InputManager : MonoBehaviour {
    public static InputManager instance;
    /// <summary>
    /// Holds fixed steps, not seconds; lockScreen converts seconds into steps of 0.02 seconds each.
    /// </summary>
    private static float lockScreen_time;
    public static int screen_width;
    public static int screen_height;
    [HideInInspector]
    public bool isIphone5;
    public bool isIpad;
    public bool isIpod;
    public static float xBound;
    public static float yBound;

    private static Dictionary<string, int> dic_obj;

    void Start() {

        instance = this;
        input_obj = gameObject;
        screen_width = Screen.width;
        screen_height = Screen.height;

        // One unit per 100 pixels, so a width of 1136 gives an xBound of 11.36.
        xBound = screen_width / 100f;
        yBound = screen_height / 100f;
        print("screen_w=" + screen_width + ",screen_h=" + screen_height);
        // For example, 1136/640 ≈ 1.78 sets isIphone5, 2048/1536 ≈ 1.33 sets isIpad, and 960/640 =
        // 1.5 falls through to isIpod.
        float screen_per = (float)screen_width / screen_height;
        if (screen_per > 1.7f) {
            isIphone5 = true;
            print("is iphone5:");
        } else if (screen_per < 1.4f) {
            isIpad = true;
            print("is ipad");
        } else {
            isIpod = true;
            print("is ipod");
        }
        setUi();
    }

    /// <summary>
    /// Only the isIpad and isIpod classes move the buttons; with isIphone5 they keep their scene
    /// position.
    /// </summary>
    void setUi() {
        GameObject _obj = GameObject.Find("Canvas/playing/bts");
        if (isIpad) {
            _obj.transform.localPosition = new Vector2(0, -107);
        } else if (isIpod) {
            _obj.transform.localPosition = new Vector2(0, -53);
        }
    }

    private static LayerMask raycast_layer = -1;
    public static void setLayerMask(string name) {
    }

    Vector2 start_pt;
    Vector2 end_pt;
    bool moved;
    bool dirChange = false;
    float deltaPt_pre = 0;
    Ray ray;
    RaycastHit hit;
    Transform clickObj;

    int touch_count = 0;

    void FixedUpdate() {

        // Decrements once per fixed step; touches and test keys are ignored while any lock time
        // remains.
        if (lockScreen_time > 0) {
            lockScreen_time -= 1;
        } else {
            if (isLock) {
                isLock = false;
            }
            // Taps are polled only in these levels, so onClick is never reached through touch in
            // the other levels.
            if (Game.levelNo == 0 || Game.levelNo == 3 || Game.levelNo == 4) {
                getTouch();
            }
            if (Game.instance.test) {
                
                // Each T press locks input for 1 second before running that level's action.
                if (Input.GetKeyDown(KeyCode.T)) {
					lockScreen(1f);
                    switch (Game.levelNo) {
                        case 0:
                            // The "ori" preference makes the 180-degree flip of level 0 happen
                            // once; the lock is then raised to 3 seconds.
                            if (PlayerPrefs.GetInt("ori", 0) == 0) {
                                    PlayerPrefs.SetInt("ori", 1);
                                    Game.instance.level_obj.transform.eulerAngles = new Vector3(0, 0, 180);
                                    lockScreen(3.0f);
                                    Debug.Log ("level0 is turn over---------------" + Screen.orientation);
                            }
                            break;
                        case 2:
                                Game.instance.toUpAn_l2();
                            break;
                        case 3:
                                Game.instance.tapBall_l3();
                            break;
                        case 4:
                            Game.instance.bt_l4();
                            break;
                    }
                    Debug.Log("press T");
                }
                
            }
        }
    }
    static GameObject input_obj;
    
    void getTouch() {
        int count = Input.touchCount;

        // Only single-finger input counts; touch_count records that the current touch was already
        // handled, so a held finger clicks once.
        if (count == 1) {
            // With count fixed at 1, this is index 0, the only touch.
            Touch touch = Input.touches[count - 1];
            // touch_count is 0 only on the first frame of a touch, so the raycast and click happen
            // once per press.
            if (count != touch_count) {//开始
                touch_count = count;
                start_pt = touch.position; 
                ray = Camera.main.ScreenPointToRay(start_pt);
                // The mask contains only the "touch" layer, so colliders on other layers never
                // produce clicks.
                if (Physics.Raycast(ray, out hit, Mathf.Infinity, 1 << LayerMask.NameToLayer("touch"))) {
                    clickObj = hit.transform;
                    onClick(clickObj.gameObject);
                }
            }

        } else {
            // Runs when no finger or more than one finger is down, resetting the state so the next
            // single touch counts as new.
            if (touch_count >= 1) {
                touch_count = 0;
                moved = false;
                deltaPt_pre = 0;

                clickObj = null;
            }
        }
    }

    public static void lockScreen(float time) {
        // For example, lockScreen(1) gives 1/0.02 = 50 steps, which is 1 second at 0.02 seconds
        // per step.
        lockScreen_time = time/0.02f;
        isLock = true;
    }

    public static float getLockTime_second() {
        // Converts the remaining steps back to seconds; 25 steps left gives 0.5.
        return lockScreen_time * 0.02f;
    }

    public void onClick(GameObject obj) {

        // Every click is dropped while locked, including clicks on buttons that do not themselves
        // lock.
        if (isLock) {
            return;
        }

		print("press UI bt=" + obj.name);
        
        switch (obj.name) {
        case "tipBc":
            // Raises the tip 1000 units over 1 second and destroys it; the 1-second lock prevents
            // a second tap during the move.
            obj.transform.DOLocalMoveY(1000, 1).OnComplete(delegate {
                    Destroy(obj);
            });
            lockScreen(1);
            break;
        case "bt_l3":
            Game.instance.tapBall_l3();
            // Appending "_" means no case matches the object again, so this button works once.
            obj.name = obj.name + "_";
            Debug.Log("vb is do");
            break;
        case "bt_l4":
            Game.instance.bt_l4();
            obj.name = obj.name + "_";
            break;
        case "url":
            Application.OpenURL(Game.instance.pic_url.text);
            break;
        case "m0_bt":
            // 1000 seconds becomes 50000 steps, and turning off the collider keeps the raycast
            // from hitting this button again.
            lockScreen(1000);
            obj.GetComponent<BoxCollider>().enabled=false;
            Player player = Game.instance.player;
            Transform said4 = player.getLevelObj("lau4").transform;
            Game.instance.showSaid(said4,false);
            float car_time = 6f;
            GameObject car = player.getLevelObj("car");
            // Each nested Game.delay_do gets a wait, some fixed and some taken from getSaidTime,
            // so the speech lines, the car's drive in and out, and the coin follow one another in
            // order.
            Game.delay_do(delegate {


                Transform said5 = player.getLevelObj("lau5").transform;
                Game.instance.showSaid(said5, false);
                Game.delay_do(delegate {
                    car.SetActive(true);
                    car.transform.DOMoveX(8.6f, 2);
                    Sound.instance.soundAt(6, 0.5f, 0, true);

                    Transform said6 = player.getLevelObj("lau6").transform;
                    Game.delay_do(delegate {
                        Game.instance.showSaid(said6, false);
                        Game.delay_do(delegate {


                            Sound.instance.soundAt(6, 0.5f, 0, true);
                            car.GetComponent<SpriteRenderer>().flipX = false;
                            // Drives the car to x = car_time × 5 = 30 over car_time = 6 seconds
                            // and hides it when it arrives.
                            car.transform.DOMoveX(car_time * 5, car_time).OnComplete(delegate {
                                car.SetActive(false);
                            });
                            Game.delay_do(delegate {

                                Transform said7 = player.getLevelObj("lau7").transform;
                                Game.instance.showSaid(said7, false);
                                Game.delay_do(delegate {
                                    GameObject coin = player.getLevelObj("coin");

                                    coin.SetActive(true);
                                    coin.transform.DOScale(new Vector3(0.7f, 0.7f, 0.6f), 2).SetEase(Ease.OutElastic);
                                    Sound.instance.soundAt(4, 0.5f, 0, true);

                                    Game.delay_do(delegate {
                                        // Gives the coin a sideways velocity and turns on gravity
                                        // so it drops; DOKill stops any tween still running on the
                                        // car before it drives back to x = -30.
                                        coin.GetComponent<Rigidbody2D>().velocity = new Vector2(1, 0);
                                        coin.GetComponent<Rigidbody2D>().gravityScale = 1;
                                        car.transform.DOKill();
                                        car.SetActive(true);
                                        car.GetComponent<SpriteRenderer>().flipX = true;
                                        car.transform.DOMoveX(-car_time * 5, car_time);
                                    }, 2);
                                }, 2);
                            }, 3);


                        }, Game.instance.getSaidTime(said6, -1));
                    }, 3);
                }, Game.instance.getSaidTime(said5, -1));
			
            }, Game.instance.getSaidTime(said4,5));
            break;
		case "share":
			string path = Application.streamingAssetsPath+"/shareImg.png";
			print("share img path="+path);
            if(Game.instance.isChina()){
				// The first argument is 0 in the isChina case and 1 otherwise; the text, image
				// path and app URL are the same in both branches.
				SharePluginiOS.share (0, Gui.instance.getShare_text (), path, Gui.instance.getAppUrl_str ());
			}else{

				SharePluginiOS.share (1, Gui.instance.getShare_text (), path, Gui.instance.getAppUrl_str ());
			}
			lockScreen(1);
			break;
		case "redo":
			Gui.instance.hideEndInfo();
			break;
		case "reStart":
			// Unlike "redo", "reStart" calls cleanLau before hiding the panel and reloading.
			Game.instance.cleanLau();
			Gui.instance.hideEndInfo();
			break;
		case "next":
			Sound.instance.soundAt(24,0.5f,0,true);
			// Hides the win object, then loads with argument 1 instead of the 0 that redo uses.
			Game.instance.win_obj.SetActive(false);
            Game.instance.loadLevel(1);
            break;
		case "rate":
			Gui.instance.toReview();
			lockScreen(1);
			break;
		case "gameCenter":
			GameCenter.instance.ShowLeaderboard();
			lockScreen(1);
			break;
		case "tips":
			//如果广告加载完成
			if(obj.GetComponent<Image>().color.a==1){
				Game.instance.showVideoAd();
			}

			obj.SetActive(false);
			break;

        }

    }
    /// <summary>
    /// Set by lockScreen, cleared by FixedUpdate once the timer runs out, and checked at the start
    /// of onClick.
    /// </summary>
    public static bool isLock = false;
}
