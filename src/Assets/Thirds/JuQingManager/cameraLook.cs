/*
 * Makes the camera follow the current player along x only, keeping its starting y and z. It never
 * goes left of the board's left marker. It does nothing until init supplies yindong, and it also
 * stops while the static islook is false.
 */
using UnityEngine;
public class cameraLook : MonoBehaviour {

						/// <summary>
						/// Shared switch: the Tishi exits clear it and help's back button sets it
						/// again.
						/// </summary>
						public static bool islook= true;

	private static Transform obj;
	private yindong yd;
	private float beginy;
	private float beginz;
	private Transform left;

						// Use this for initialization
						void Start () {
									beginy = transform.position.y;
									beginz = transform.position.z;
						}
	private Vector3 AirVector3 = new Vector3();
						// Update is called once per frame
						void Update () {
									if(yd != null && islook){
												if(yd.player[yindong.indexPlayer] == null){
															return;
												}
												// Example: with the player at x = 12 and left at 5
												// the camera goes to x = 12; with the player at 3 it
												// goes to 5.
												if(yd.player[yindong.indexPlayer].transform.position.x > left.position.x){
															obj = yd.player[yindong.indexPlayer].transform;
															AirVector3.Set (obj.position.x, beginy, beginz);
															transform.position = AirVector3;
												}else{
															AirVector3.Set (left.position.x, beginy, beginz);
															transform.position = AirVector3;
												}
									}
						}
	public void init(yindong yy){
				yd = yy;
				// GetComponentInChildren checks the object itself first, so this yields the left
				// object's own Transform; DFGC must exist when init runs.
				left = GameObject.Find ("/JuqingManager/DFGC/left").GetComponentInChildren<Transform> ();
	}
}
