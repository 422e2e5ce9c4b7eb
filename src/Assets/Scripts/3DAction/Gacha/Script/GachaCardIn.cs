/*
 * A UIPanel subclass that adds only empty Start and Update methods.
 */
using UnityEngine;

public class GachaCardIn : UIPanel {

	void Start() {
		
		
		
	}
	
	void Update() {
		
	}
	


}
