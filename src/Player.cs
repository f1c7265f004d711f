using UnityEngine;
using DG.Tweening;
public class Player: MonoBehaviour{
	public bool isJumping;
	public bool canJump = true;
	public float dis_l1;

	/// <summary>
	/// A direct child of the current level.
	/// </summary>
	public GameObject getLevelObj(string name){
		return Game.instance.level_obj.transform.FindChild(name).gameObject;
	}

	// 0.05 units along x a call, facing dir.
	public void walk(int dir){
		transform.position += new Vector3(0.05f * dir, 0);
		GetComponent<SpriteRenderer>().flipX = dir < 0;
		if (!isJumping) Game.instance.playerAni("walk");
	}

	public void moveUp(){
		if (!canJump || isJumping) return;
		isJumping = true;
		Rigidbody2D body = GetComponent<Rigidbody2D>();
		body.velocity = new Vector2(body.velocity.x, 5);
		Game.instance.playerAni("jump");
	}

	// Any contact lands the player.
	void OnCollisionEnter2D(Collision2D obj){
		isJumping = false;
	}

	public void g3Down_l5(){
		getLevelObj("g3").transform.DOMoveY(-3, 1).SetRelative();
	}
}
