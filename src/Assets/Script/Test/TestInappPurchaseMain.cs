/*
 * Draws one button per hard-coded product identifier. When a button is pressed, it records the
 * index and asks a PaymentObject component on the same GameObject to start buying that product.
 * Awake attaches the PaymentObject, so it exists before OnGUI first runs.
 */
using UnityEngine;


public class TestInappPurchaseMain : MonoBehaviour {

	protected enum State{
		NONE,
		PURCHASING
	};
	
	protected PaymentObject paymentObject;
	protected State state = State.NONE;
	protected int pushedButtonIndex;


	void Awake() {
		// インスタンスを追加する.
		if( null == paymentObject ) {
			paymentObject = this.gameObject.AddComponent<PaymentObject>();
		}
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {

	}
	void OnGUI() {
		string[] productids = new string[] {
			
			"jp.co.welvaren.id2.gallop_racer.gr_coin_01",
			"jp.co.welvaren.id2.gallop_racer.gr_coin_05",
			"jp.co.welvaren.id2.gallop_racer.gr_coin_15",
			"jp.co.welvaren.id2.gallop_racer.gr_coin_30",
			"jp.co.welvaren.id2.gallop_racer.gr_coin_50",
		};
		
		string strText = string.Empty;
		// pushedButtonIndex starts at 0, so the label reads "pushed 0" until a button is pressed;
		// only a negative value shows "none".
		if(pushedButtonIndex >= 0) {
			strText += "pushed " + pushedButtonIndex;
		} else {
			strText += "none";
		}
		
		// ボタンが押されているかを表示.
		GUI.Label(
			new Rect( 0, 100, 160, 40 ),
			strText );
		
		for( int i = 0; i < productids.Length; ++i ) {
			// ボタン作成.
			if( GUI.Button(
				new Rect( 0, 140 + 140 * i, 260, 100 ),
				productids[i] ) )
			{
				pushedButtonIndex = i;
				// The first argument is the button index plus one, so the first product passes 1
				// and the fifth passes 5; both callbacks are null.
				PaymentObject.PaymentElement paymentElement = new PaymentObject.PaymentElement( (i+1), productids[i], 1, 100 );
				paymentObject.StartBuyProduct( paymentElement, null, null );
			}
		}
	}
}
