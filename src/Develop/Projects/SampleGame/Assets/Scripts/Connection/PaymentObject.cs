/*
 * Runs one store purchase at a time and hands receipts to a sender object through SendMessage.
 * StartBuyProduct starts a request, and Update later takes it and clears the in-flight state
 * before routing the answer. A paid receipt is added to the receipts already saved in PlayerPrefs,
 * the whole set is saved again, and then it is sent. A cancel or any other answer only calls the
 * matching callback. ResumeReceipt loads the saved receipts into noSendInformation, and
 * StartSendReceipt sends them.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// アプリ内課金.
/// ストアで購入し、受け取ったレシートを SendGameObject の SendMethodName へ渡してサーバーに送らせる.
/// 未送信のレシートは保存し、次回起動時に送り直す.
/// </summary>
public class PaymentObject : MonoBehaviour
{
	#region デリゲート
	public delegate void NotifyComplete(bool result, int coin);
	public delegate void NotifyCancel();
	#endregion

	// 未送信レシートの保存キー
	protected const string SAVE_KEY = "PaymentObject_NoSendReceipt";

	/// <summary>
	/// 購入する商品
	/// </summary>
	public class PaymentElement
	{
		public int ItemNumber { get; protected set; }
		public string ProductID { get; protected set; }
		public int Count { get; protected set; }
		public int Price { get; protected set; }
		public string Receipt { get; set; }

		public PaymentElement(int itemNumber, string productID, int count, int price)
		{
			ItemNumber = itemNumber;
			ProductID = productID;
			Count = count;
			Price = price;
			Receipt = string.Empty;
		}
	}

	/// <summary>
	/// 送信するレシートの一覧と、送信後の通知先
	/// </summary>
	public class PaymentInformation
	{
		protected List<PaymentElement> elements = new List<PaymentElement>();
		protected NotifyComplete notifyComplete;

		public PaymentInformation(NotifyComplete complete)
		{
			notifyComplete = complete;
		}

		public void Add(PaymentElement element)
		{
			elements.Add(element);
		}

		public PaymentElement Get()
		{
			return elements.Count > 0 ? elements[0] : null;
		}

		public void Remove(PaymentElement element)
		{
			elements.Remove(element);
		}

		public int Count()
		{
			return elements.Count;
		}

		/// <summary>
		/// 未送信のレシートを保存する（1行に 番号,ID,個数,価格,レシート）
		/// </summary>
		public void Save()
		{
			List<string> lines = new List<string>();
			foreach (PaymentElement element in elements)
			{
				// Each element becomes one line with tab-separated fields in the order number, ID,
				// count, price, receipt. Load expects exactly this order.
				lines.Add(string.Join("\t", new string[] { element.ItemNumber.ToString(), element.ProductID, element.Count.ToString(), element.Price.ToString(), element.Receipt }));
			}
			PlayerPrefs.SetString(SAVE_KEY, string.Join("\n", lines.ToArray()));
			PlayerPrefs.Save();
		}

		public void Load()
		{
			elements.Clear();
			string saved = PlayerPrefs.GetString(SAVE_KEY, string.Empty);
			foreach (string line in saved.Split('\n'))
			{
				string[] values = line.Split('\t');
				// Lines without exactly five fields are skipped. An empty save splits into one
				// empty line with one field, so it loads no elements.
				if (values.Length == 5)
				{
					// int.Parse throws if a numeric field is not an integer.
					PaymentElement element = new PaymentElement(int.Parse(values[0]), values[1], int.Parse(values[2]), int.Parse(values[3]));
					element.Receipt = values[4];
					elements.Add(element);
				}
			}
		}

		public void CallComplete(bool result, int coin)
		{
			if (notifyComplete != null)
			{
				notifyComplete(result, coin);
			}
		}
	}

	// レシートの送信役
	public GameObject SendGameObject { get; set; }
	public string SendMethodName { get; set; }

	protected PaymentInformation noSendInformation = new PaymentInformation(null);

	// 購入中
	protected PaymentElement buyingElement;
	protected Platform.PurchaseRequest purchaseRequest;
	protected NotifyComplete buyingComplete;
	protected NotifyCancel buyingCancel;

	/// <summary>
	/// 購入を始める
	/// </summary>
	public bool StartBuyProduct(PaymentElement element, NotifyComplete complete, NotifyCancel cancel)
	{
		// Only one purchase may be in flight. A second call while purchaseRequest is set returns
		// false and leaves the pending purchase alone.
		if (element == null || purchaseRequest != null)
		{
			return false;
		}
		buyingElement = element;
		buyingComplete = complete;
		buyingCancel = cancel;
		purchaseRequest = Platform.AppStore.Purchase(element.ProductID);
		return true;
	}

	void Update()
	{
		if (purchaseRequest == null)
		{
			return;
		}
		// The request and element are copied and the fields cleared before any callback runs, so a
		// callback can start a new purchase.
		Platform.PurchaseRequest request = purchaseRequest;
		PaymentElement element = buyingElement;
		purchaseRequest = null;
		buyingElement = null;

		switch (request.Answer)
		{
			case Platform.PurchaseAnswer.Paid:
				element.Receipt = request.Receipt;
				// The completion callback travels with the information object. The new receipt is
				// merged with the saved ones and stored before sending.
				PaymentInformation information = new PaymentInformation(buyingComplete);
				information.Load();
				information.Add(element);
				information.Save();
				SendInformation(information);
				break;
			case Platform.PurchaseAnswer.Cancelled:
				Debug.Log("purchase cancelled:" + request.ProductId);
				if (buyingCancel != null)
				{
					buyingCancel();
				}
				break;
			default:
				Debug.Log("purchase not paid:" + request.ProductId);
				if (buyingComplete != null)
				{
					buyingComplete(false, 0);
				}
				break;
		}
	}

	/// <summary>
	/// 保存した未送信レシートを読み込む
	/// </summary>
	public void ResumeReceipt()
	{
		// Load replaces the in-memory list with the saved receipts. Nothing else in this class
		// fills noSendInformation.
		noSendInformation.Load();
	}

	public bool IsExistNoSendReceipt()
	{
		return noSendInformation.Count() > 0;
	}

	/// <summary>
	/// 未送信レシートを送る
	/// </summary>
	public void StartSendReceipt(NotifyComplete complete)
	{
		PaymentInformation information = new PaymentInformation(complete);
		PaymentElement element;
		// Moves every element across, leaving noSendInformation empty. The copy saved in
		// PlayerPrefs is not changed here.
		while ((element = noSendInformation.Get()) != null)
		{
			noSendInformation.Remove(element);
			information.Add(element);
		}
		SendInformation(information);
	}

	protected void SendInformation(PaymentInformation information)
	{
		if (SendGameObject != null)
		{
			SendGameObject.SendMessage(SendMethodName, information);
		}
		else
		{
			Debug.LogWarning("PaymentObject: no receipt sender");
		}
	}
}
