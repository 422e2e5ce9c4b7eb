/*
 * Shows one tutorial animation at a time and positions and faces the object this component sits
 * on. Callers store an index with SetEntaNumber, then ShowEnta hides every entry in EntaAnimation
 * and activates only the stored one.
 */
using UnityEngine;

public class TutorialEnta : MonoBehaviour

{
	public static int MEMO = 0;
	public static int AID = 1;
	public static int APPLAUSE = 2;
	public static int SAD = 3;
	public static int TALK = 4;
	public static int SHAKE = 5;
	public static int BANZAI = 6;

	public static int LEFT = 0;
	public static int RIGHT = 1;

	public GameObject[] EntaAnimation;

	/// <summary>
	/// The value -1 means nothing is selected, so ShowEnta then leaves everything hidden.
	/// </summary>
	int SelectEnta = -1;

	void Start () {	
		

	}

	void Update () {
	
	}
	
	public void SetEntaNumber(int number) {
		// Indices outside MEMO to BANZAI (0 to 6) are stored as -1, not clamped.
		if (number < MEMO || number > BANZAI){
			number = -1;
		}
		SelectEnta = number;
	}
	
	public void ShowEnta(){
		if( EntaAnimation == null){
			return;
		}
		for (int i = 0; i < EntaAnimation.Length; i++) {
			EntaAnimation [i].SetActive (false);
		}
		
		if( SelectEnta < MEMO || SelectEnta > BANZAI){ 
			return;
		}
		
		// An index in range but past the array, such as 5 with three entries, shows nothing.
		if( SelectEnta >= EntaAnimation.Length ){
			return ;
		}
		
		EntaAnimation[SelectEnta].SetActive(true);
	}
	
	public void SetEntaPosition(Vector3 position){
		if(EntaAnimation == null){
			return;
		}
		gameObject.transform.localPosition = position;
	}

	public void SetEntaPosition(float x, float y) {
		// Keeps the current local z, so only x and y change.
		SetEntaPosition (new Vector3 (x, y, gameObject.transform.localPosition.z));
	}

	public enum EntaDirection{
		LEFT,
		RIGHT
	};

	public void SetEntaRotation(EntaDirection direction){
		if(EntaAnimation == null){
			return;
		}

		if ( direction == EntaDirection.LEFT ){
			gameObject.transform.localRotation = new Quaternion( 0, 180, 0, 0 );
		} else if ( direction == EntaDirection.RIGHT) {
			gameObject.transform.localRotation = Quaternion.identity;
		}
	}
		
}
