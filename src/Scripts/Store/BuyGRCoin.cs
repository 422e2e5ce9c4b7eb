using UnityEngine;

public class BuyGRCoin : MonoBehaviour {

	public UILabel CoinNum; //所有コイン数

	public UILabel Money; //値段
	public UILabel MoneyProfitable; //お得な値段
	public UILabel Profitable; //お得テキスト
	public UIButtonMessage Mass; 
	
	int GetSaleMoney; //売値代

	public string ProdactID = string.Empty;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	
	public void SetBuyCoinData(int SaleCoinNum,int SaleMoney,string function,string prodact){
		int Profitable = 0;
		GetSaleMoney = SaleMoney;

		//もしコインが空じゃなければ
		if (CoinNum != null) {
			CoinNum.text = SaleCoinNum + "枚";
		}
		//もし値段が空じゃなければ
		if (Money != null) {
			Money.text = "￥" + SaleMoney;
		}
		//もしお得が空じゃなければ
		if (MoneyProfitable != null) {

			//お得額 = コインの枚数*100 - 購入値段
			Profitable = SaleCoinNum * 100 - SaleMoney;
			if (Profitable > 0) {
				
				Debug.Log ("お得価格/" + Profitable);
				MoneyProfitable.text = "￥" + Profitable;
				MoneyProfitable.enabled = true;
				if(this.Profitable != null) this.Profitable.enabled = true;
			}
		}
		//もしコールバックを呼び出すボタンが空じゃなければ
		if (Mass != null) {
			Mass.functionName = function;
		}
		ProdactID = prodact;
	}

	//売値金額取得
	public int GetSaleMoneyData(){
		return GetSaleMoney;
	}
}
