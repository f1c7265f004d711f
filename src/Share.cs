using UnityEngine;
using UnityEngine.UI;
public class Share: MonoBehaviour{
	private static Share own;
	public Share(){
	}
	/// <summary>
	/// The static instance stays null until Start assigns it.
	/// </summary>
	public static Share instance{get{ return own;}}

	// Use this for initialization
	void Start () {
		own = this;
	}
}
