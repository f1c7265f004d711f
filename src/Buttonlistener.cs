/*
 * Turns pointer events on an on-screen control into repeated player actions. Pointer down or enter
 * stores a code parsed from the GameObject's name, and FixedUpdate replays the matching action
 * every physics step while that code is not -1. Pointer up or exit clears the code and resets the
 * player animation. Code 0 walks left, 1 walks right and 2 moves up, each only while input is
 * unlocked and the game is playing.
 */
using System;
using UnityEngine;

public sealed class MonoPInvokeCallbackAttribute : System.Attribute
{
    public MonoPInvokeCallbackAttribute(Type type)
    { }
}
public class Buttonlistener : MonoBehaviour
{
    /// <summary>
    /// -1 means nothing is held; any other value is the code taken from the object's name.
    /// </summary>
    int type = -1;
    void Start()
    {
        EventTriggerListener.Get(this.gameObject).onDown += this.OnClickDown;
        EventTriggerListener.Get(this.gameObject).onUp += this.OnClickUp;
        EventTriggerListener.Get(this.gameObject).onEnter += this.OnInto;
        EventTriggerListener.Get(this.gameObject).onExit += this.OnOut;
        
    }
    public void init()
    {
        type = -1;
    }
    void FixedUpdate()
    {
      
        if (InputManager.isLock) return;
        if (type > -1)
        {
            pressDo();
        }
    }

    void OnClickDown(GameObject go)
    {
        // The object's name must be an integer string, or int.Parse throws.
        type = int.Parse(this.gameObject.name);
    }
    void OnInto(GameObject obj)
    {
        type = int.Parse(this.gameObject.name);
    }
    void OnOut(GameObject obj)
    {
        type = -1;
        Game.instance.playerAni("init");
    }
    public void OnClickUp(GameObject go)
    {
        type = -1;
        if(!Game.instance.player.isJumping)
        Game.instance.playerAni("init");
        if (Game.levelNo == 1)
        {
            Game.instance.player.dis_l1 = 0;
        }
    }
    void pressDo()
    {
        switch (type)
        {
            case 0:
                if (Game.state != Game.States.playing) return;
                if (Game.levelNo == 1)
                {
                    Game.instance.player.dis_l1 = 0;
                }
                Game.instance.player.walk(-1);
                break;
            case 1:
                if (Game.state != Game.States.playing) return;
                switch (Game.levelNo)
                {
                    case 1:
                        // Holding right on level 1 adds 0.08 per physics step, so 50 steps raise
                        // dis_l1 by 4; walking left or releasing resets it to 0.
                        Game.instance.player.dis_l1 += 0.08f;
                        break;
                }
                Game.instance.player.walk(1);
                break;
            case 2:
                if (Game.state != Game.States.playing) return;
                switch (Game.levelNo)
                {
                    case 1:
                        // On level 1, moving up first detaches the player from any parent and
                        // restores physics so the player can jump.
                        if (Game.instance.player.transform.parent != null)
                        {
                            Game.instance.player.transform.parent = null;
                            Game.instance.player.GetComponent<Rigidbody2D>().isKinematic = false;
                            Game.instance.player.canJump = true;
                        }
                        break;
                }
                Game.instance.player.moveUp();
                break;
		 }
    }

    
}
