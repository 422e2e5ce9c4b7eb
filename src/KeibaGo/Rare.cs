/*
 * Clones the scene object named Rare eight times under Rarity at start, then hides the template
 * and has the grid arrange the copies.
 */
using UnityEngine;

public class Rare : MonoBehaviour {
	
	public UIGrid grid;
	// Use this for initialization
	void Start () {
		int RareNum = 8;
		GameObject[] RareBox = new GameObject[RareNum];
		GameObject Box = GameObject.Find("Rarity");
		GameObject Res = GameObject.Find("Rare");
		for(int i = 0 ;  i < RareNum ; i++)
		{		
			RareBox[i] = (GameObject)Instantiate(Res ,Vector3.right,Quaternion.identity);
			RareBox[i].transform.parent = Box.transform;
			RareBox[i].transform.localScale = new Vector3(28,28,1);
			RareBox[i].transform.localPosition = new Vector3(0,0,-20);
		}
		// Hidden only after cloning, so the copies stay active.
		Res.SetActive(false);
		grid.repositionNow = true;
	}
	
}
