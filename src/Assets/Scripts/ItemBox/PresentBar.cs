/*
 * Represents one row of the item box or serial code list. A row holds either a PresentData or a
 * SerialData and copies its fields into its labels, image and button. SetPresentBar(PresentData)
 * and SetSerialBar(SerialData) store the data and then refresh the display, so the parameterless
 * versions show nothing until data is set. ItemReceive sends a single-item receive request. Its
 * reply in NotifyItemReceive lowers the user's item box counters and opens a dialog whose close
 * button destroys this row, which ItemBox.Update then notices and repacks. For serial rows,
 * SetSerialButton switches the button between an entered state and an input state by matching the
 * row's campaign against codes stored on the user.
 */
using UnityEngine;
using System.Text;
using System;

//----------------------------------------------------------------------------
/*!
	@file	PresentBar.cs
	@brief	PresentBar
	@date	2013/12/10
*/
//----------------------------------------------------------------------------

public class PresentBar : MonoBehaviour
{
	//	プレゼントの設定タイプ
	public const int ITEM_ID_HORSE_CARD			= 0;	//	該当なし
	/// <summary>
	/// Item type codes. SetPresentBar checks PresentType against these values, mostly written as
	/// literals, to pick the image, and checks ItemID against WHIP and HEART to choose the
	/// description text.
	/// </summary>
	public const int ITEM_ID_WHIP				= 1;	//	ムチ
	public const int ITEM_ID_HEART				= 2;	//	ハート
	public const int ITEM_ID_HEART_MAX			= 3;	//	該当なし
	public const int ITEM_ID_CARD_STOCK			= 4;	//	カード所持上限
	public const int ITEM_ID_FRIEND_STOCK		= 5;	//	フレンド数上限
	public const int ITEM_ID_HEART_STOCK		= 6;	//	ハート上限
	public const int ITEM_ID_GR_COIN			= 7;	//	GRコイン
	public const int ITEM_ID_GACHA_TICKET		= 8;	//	レアガシャポイント
	public const int ITEM_ID_FRIEND_POINT		= 9;	//	フレンドポイント
	public const int ITEM_ID_LOVE_WHIP			= 10;	//	LOVEムチ
    public const int ITEM_ID_PREMIUM_GACHA_TICKET = 11;
    public const int ITEM_ID_EVENT_GACHA_TICKET = 12;
	/// <summary>
	/// One past the highest code, ITEM_ID_EVENT_GACHA_TICKET (12).
	/// </summary>
	public const int ITEM_ID_MAX				= 13;	//	合計アイテム数

//	プレゼントのタイトル
	public UILabel NameLabel;
//	プレゼントの本文
	public UILabel DescriptionLabel;
//	配布日
	public UILabel DistributionLabel;
//	プレゼントの有効期限
	public UILabel ExpirationLabel;
//	プレゼントの画像
	public UITexture Image;

	/// <summary>
	/// SetSerialButton rewrites this text and sprite to show whether the row's campaign code has
	/// been entered.
	/// </summary>
	public UILabel ButtonLabel;
	public UISprite ButtonSprite;
	/// <summary>
	/// SetSerialButton activates this object in the received state and deactivates it in the input
	/// state.
	/// </summary>
	public GameObject Colision;

	//	プレゼントデータ
	public PresentData presentData;
	//	シリアルボタンデータ
	public SerialData serialData;

	//	プレゼントオブジェクトを作る時に使う
	public class PresentData
	{
        /// <summary>
        /// Two groups of fields are filled separately. The first constructor or SetPresentData
        /// fills the Present* fields, and the item-box constructor fills the Send*, ReceiveID,
        /// ItemID and Distribution fields. Each path leaves the other group at its defaults (null,
        /// empty or -1).
        /// </summary>
        public string PresentId;
        public string PresentTitle;
        public string PresentText;
        public string PresentExpiration;

        //  アイテムボックス用
        public string SendId            = string.Empty;
        public string SendUserName      = string.Empty;
        public string ReceiveID         = string.Empty;
        /// <summary>
        /// A value of -1 marks a numeric field that has not been set.
        /// </summary>
        public int SendNo               = -1;
        public int ItemID               = -1;
        public string Distribution      = string.Empty;

        public int PresentType			= -1;			//	プレゼントのタイプ
		public int PresentItemId		= -1;			//	指定されたタイプの＋値（経験値やスタミナの増減とか）
		public int PresentValue			= -1;			//	該当なし

        //  とりあえずこれだけは使う。
		public PresentData(string Id, int type, int itemId, int itemValue, string title, string text, string distribution, string expiration)
		{
            PresentId           = Id;
			PresentType			= type;
			PresentItemId		= itemId;
			PresentValue		= itemValue;
			PresentTitle		= title;
            PresentText         = text;
            PresentExpiration   = expiration;
		}

        //  アイテムボックス用
        public PresentData(string sendId, string sendUserName, string receiveID, int sendNo, int itemID, string distribution)
        {
            //  前にbase64かました文字列をもう一度文字列にしなおす（名前にルビが振ってあっても文字化けしないように）
            byte[] bytes = Convert.FromBase64String(sendUserName);
            // sendUserName arrives as Base64 of UTF-8 bytes and is decoded back to text here.
            // Input that is not valid Base64 makes Convert.FromBase64String throw a
            // FormatException, so the object is never built.
            sendUserName = Encoding.UTF8.GetString(bytes);

            string Coll = distribution;
            string Form = "yyyy-MM-dd HH:mm:ss";
            // ParseExact demands exactly this pattern: four-digit year, two-digit month and day, a
            // space, and a 24-hour time with seconds. Anything else throws a FormatException.
            DateTime dateTime = DateTime.ParseExact(Coll, Form, null);

            SendId              = sendId;
            SendUserName        = sendUserName;
            ReceiveID           = receiveID;
            SendNo              = sendNo;
            ItemID              = itemID;

            // Only the date part is kept, written as year/month/day, and the parsed time is
            // dropped. In a .NET custom format, "/" becomes the current culture's date separator.
            Distribution        = dateTime.ToString("yyyy/MM/dd");
        }

		/// <summary>
		/// Updates only the Present* fields and leaves the item-box fields untouched. The bar's
		/// labels do not change until SetPresentBar runs again.
		/// </summary>
		public void	SetPresentData(string Id, int type, int itemId, int itemValue, string title, string text, string expiration)
		{
            PresentId           = Id;
			PresentType			= type;
			PresentItemId		= itemId;
			PresentValue		= itemValue;
			PresentTitle		= title;
            PresentText         = text;
            PresentExpiration   = expiration;
		}
	}

	//	シリアルコードオブジェクトを作る時に使う
	public class SerialData
	{
        /// <summary>
        /// SerialStart and SerialEnd hold display strings, while StartTime and EndTime hold the
        /// same dates cut to midnight. The DateTime fields stay at default(DateTime) when a date is
        /// empty or fails to parse.
        /// </summary>
        public string SerialTitle       = string.Empty;
        public string SerialText        = string.Empty;
        public string SerialStart       = string.Empty;
        public string SerialEnd         = string.Empty;
        public string SerialCampaign    = string.Empty;
        public DateTime StartTime       = new DateTime();
        public DateTime EndTime         = new DateTime();

        //  シリアルコード初期化用
        public SerialData()
        {
            SerialTitle			= string.Empty;
            SerialText			= string.Empty;
            SerialStart			= string.Empty;
            SerialEnd			= string.Empty;
            SerialCampaign		= string.Empty;

            //	時間の取得
            StartTime			= new DateTime();
            EndTime				= new DateTime();
        }

        /// <summary>
        /// Each non-empty date that DateTime.TryParse accepts under the current culture is cut to
        /// its day and rewritten as an unpadded year followed by a two-digit month and day. A date
        /// that does not parse keeps the caller's raw text in SerialStart or SerialEnd.
        /// </summary>
        public SerialData(string title, string text, string start, string end, string campaign)
        {
            SerialTitle			= title;
            SerialText			= text;
            SerialStart			= start;
            SerialEnd			= end;
            SerialCampaign		= campaign;

            // A null start passes this test, TryParse then returns false, and the null is kept as
            // is.
            if (start != string.Empty)
            {
                DateTime dt = new DateTime();
                if (System.DateTime.TryParse(start, out dt))
                {
                    //	日数のみを取り出し
                    dt = new DateTime(dt.Year, dt.Month, dt.Day);
                    //	時間の取得
                    StartTime = dt;

                    string SMon = string.Empty;
                    string SDay = string.Empty;

                    int month = StartTime.Month;
                    int day	= StartTime.Day;

                    // ITEM_ID_LOVE_WHIP is 10, so months and days 1 to 9 get a leading "0": month
                    // 3 becomes "03", while month 11 stays "11".
                    if (month < ITEM_ID_LOVE_WHIP) SMon = "0";
                    if (day < ITEM_ID_LOVE_WHIP) SDay = "0";

                    SerialStart = StartTime.Year + "/" + SMon + StartTime.Month + "/" + SDay + StartTime.Day;
                }
            }

            // The end date goes through the same steps into EndTime and SerialEnd.
            if (end != string.Empty)
            {
                DateTime dt = new DateTime();
                if (System.DateTime.TryParse(end, out dt))
                {
                    //	日数のみを取り出し
                    dt = new DateTime(dt.Year, dt.Month, dt.Day);
                    //	時間の取得
                    EndTime = dt;

                    string SMon = string.Empty;
                    string SDay = string.Empty;

                    int month = EndTime.Month;
                    int day	= EndTime.Day;

                    if (month < ITEM_ID_LOVE_WHIP) SMon = "0";
                    if (day < ITEM_ID_LOVE_WHIP) SDay = "0";

                    SerialEnd = EndTime.Year + "/" + SMon + EndTime.Month + "/" + SDay + EndTime.Day;
                }
            }
        }

		/// <summary>
		/// Every string field is overwritten. StartTime and EndTime are reassigned only when their
		/// strings parse, so an empty or unparsable date keeps the previous DateTime while the
		/// string holds the new raw text.
		/// </summary>
		public void SetSerialData(string title, string text, string start, string end, string campaign)
		{
			SerialTitle			= title;
			SerialText			= text;
			SerialStart			= start;
			SerialEnd			= end;
            SerialCampaign		= campaign;

			if (start != string.Empty)
			{
				DateTime dt = new DateTime();
				if (System.DateTime.TryParse(start, out dt))
				{
					//	日数のみを取り出し
					dt = new DateTime(dt.Year, dt.Month, dt.Day);
					//	時間の取得
					StartTime = dt;

					string SMon = string.Empty;
					string SDay = string.Empty;

					int month = StartTime.Month;
					int day	= StartTime.Day;

					if (month < ITEM_ID_LOVE_WHIP) SMon = "0";
					if (day < ITEM_ID_LOVE_WHIP) SDay = "0";

					SerialStart = StartTime.Year + "/" + SMon + StartTime.Month + "/" + SDay + StartTime.Day;
				}
			}

			if (end != string.Empty)
			{
				DateTime dt = new DateTime();
				if (System.DateTime.TryParse(end, out dt))
				{
					//	日数のみを取り出し
					dt = new DateTime(dt.Year, dt.Month, dt.Day);
					//	時間の取得
					EndTime = dt;

					string SMon = string.Empty;
					string SDay = string.Empty;

					int month = EndTime.Month;
					int day	= EndTime.Day;

					if (month < ITEM_ID_LOVE_WHIP) SMon = "0";
					if (day < ITEM_ID_LOVE_WHIP) SDay = "0";

					SerialEnd = EndTime.Year + "/" + SMon + EndTime.Month + "/" + SDay + EndTime.Day;
				}
			}
		}
	}

	//----------------------------------------------------------------------------
	/*!
		@file	Start
		@brief	モジュールスタート
		@param	
		@retval	
	*/
	//----------------------------------------------------------------------------
	private void	Start()
	{
		//	何もしない
	}

	//----------------------------------------------------------------------------
	/*!
		@file	Update
		@brief	実行間処理
		@param	なし
		@retval	なし
	*/
	//----------------------------------------------------------------------------
	private void Update()
	{
		//	何もしない
	}

	//	プレゼントのバーにプレゼントオブジェクトを貼り付ける
	public void SetPresentBar()
	{
		// Does nothing when no data has been set, and skips any label or image that is unassigned.
		if (presentData != null)
		{
			//	名前の設定
			if (NameLabel != null)
			{
                // NameLabel shows PresentText, while DescriptionLabel below shows PresentTitle.
                NameLabel.text = presentData.PresentText;
			}
			//	説明の設定
			if (DescriptionLabel != null)
			{
				//	進呈者と送り出す
                if (presentData.ItemID == PresentBar.ITEM_ID_WHIP || presentData.ItemID == PresentBar.ITEM_ID_HEART)
                {
                    // For ItemID 1 or 2 (ITEM_ID_WHIP, ITEM_ID_HEART), the sender's decoded name
                    // comes first and a fixed suffix is added. Other items show the title alone.
                    DescriptionLabel.text = presentData.SendUserName + presentData.PresentTitle + "プレゼントされました";
                }
                else
                {
                    DescriptionLabel.text = presentData.PresentTitle;
                }
			}
            //  配布日の設定
            if (DistributionLabel != null)
            {
                // Distribution already holds the year/month/day text built by the item-box
                // constructor, or is empty when another constructor was used.
                DistributionLabel.text = "発行日   " + presentData.Distribution;
            }
			//	有効期限の設定
			if (ExpirationLabel != null)
			{
				ExpirationLabel.text = "保管期日 " + presentData.PresentExpiration;
			}
			//	指定されたプレゼントの画像
			if (Image != null)
			{
				// The image is chosen by PresentType, not ItemID. Codes 2, 3 and 6 share one
				// texture, and any value not listed, such as the -1 default, takes the final
				// branch.
				if (presentData.PresentType == 1)		//	ムチ
				{
					Texture texture =  (Texture)ResourceLoader.Load("Images/07item/070030002");
					Image.mainTexture = texture;
				}
				else if (presentData.PresentType == 2)	//	ハート
				{
					Texture texture =  (Texture)ResourceLoader.Load("Images/07item/070030003");
					Image.mainTexture = texture;
				}
				else if (presentData.PresentType == 3)	//	MAX
				{
					Texture texture =  (Texture)ResourceLoader.Load("Images/07item/070030003");
					Image.mainTexture = texture;
				}
				else if (presentData.PresentType == 4)	//	カード所持上限
				{
					Texture texture =  (Texture)ResourceLoader.Load("Images/07item/070030004");
					Image.mainTexture = texture;
				}
				else if (presentData.PresentType == 5)	//	フレンド上限
				{
					Texture texture =  (Texture)ResourceLoader.Load("Images/07item/070030005");
					Image.mainTexture = texture;
				}
				else if (presentData.PresentType == 6)	//	ハート上限
				{
					Texture texture =  (Texture)ResourceLoader.Load("Images/07item/070030003");
					Image.mainTexture = texture;
				}
				else if (presentData.PresentType == 7)	//	GRコイン
				{
					Texture texture =  (Texture)ResourceLoader.Load("Images/07item/070030006");
					Image.mainTexture = texture;
				}
				else if (presentData.PresentType == 8)	//	レアガシャポイント
				{
					Texture texture =  (Texture)ResourceLoader.Load("Images/07item/070030008");
					Image.mainTexture = texture;
				}
				else if (presentData.PresentType == 9)	//	フレンドポイント
				{
					Texture texture =  (Texture)ResourceLoader.Load("Images/07item/070030007");
					Image.mainTexture = texture;
				}
                else if (presentData.PresentType == 0)
                {
                    Texture texture = (Texture)ResourceLoader.Load("Images/07item/070030009");
                    Image.mainTexture = texture;
                }
				else if (presentData.PresentType == ITEM_ID_LOVE_WHIP)	//	LOVEムチ
				{
					Texture texture =  (Texture)ResourceLoader.Load("Images/07item/070030001");
					Image.mainTexture = texture;
				}
                else if (presentData.PresentType == ITEM_ID_PREMIUM_GACHA_TICKET)
                {
                    Texture texture = (Texture)ResourceLoader.Load("Images/07item/070030010");
                    Image.mainTexture = texture;
                }
                else if (presentData.PresentType == ITEM_ID_EVENT_GACHA_TICKET)
                {
                    Texture texture = (Texture)ResourceLoader.Load("Images/07item/070030011");
                    Image.mainTexture = texture;
                }
				//	指定されていないアイテムの処理
				else										//	指定されていない時
				{
					// Fallback image, which SetSerialBar also uses for every serial row.
					Texture texture =  (Texture)ResourceLoader.Load("Images/07item/030010001");
					Image.mainTexture = texture;
				}
			}
		}
	}

	//	シリアルコードアイテムボックス用
	public void	SetSerialBar()
	{
		// Serial rows use SerialText as the name and SerialTitle as the description, show the
		// start and end strings with fixed prefixes, and use the same fixed image before the
		// button is updated.
		if (serialData != null)
		{
			//	名前の設定
			if (NameLabel != null)
			{
				NameLabel.text = serialData.SerialText;
			}
			//	説明の設定
			if (DescriptionLabel != null)
			{
				DescriptionLabel.text = serialData.SerialTitle;
			}
			//	開始日の設定
			if (DistributionLabel != null)
			{
				DistributionLabel.text = "開始:" + serialData.SerialStart;
			}
			//	有効期限の設定
			if (ExpirationLabel != null)
			{
				ExpirationLabel.text = "終了:" + serialData.SerialEnd;
			}
			//	指定されたプレゼントの画像
			if (Image != null)
			{
				Texture texture =  (Texture)ResourceLoader.Load("Images/07item/030010001");
				Image.mainTexture = texture;
			}

			// Runs last, so the button reflects the campaign of the data just shown.
			SetSerialButton();
		}
	}

	//	プレゼントにデータを貼り付ける
	public void	SetPresentBar(PresentData data)
	{
		// Stores the reference to the caller's object, so later changes to it appear only after
		// another SetPresentBar call.
		this.presentData = data;
		//	データを流してイメージを更新する
		SetPresentBar();
	}

	//	シリアルコードにデータを貼り付ける
	public void SetSerialBar(SerialData data)
	{
		this.serialData = data;

		//	データを流して表示を更新する
		SetSerialBar();
	}

	private void NotifyItemReceive(int result)
	{
        UserInfo userInfo = SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo;
        // Success needs both result 0 and a user. When the result is 0 but no user is available,
        // control reaches the final branch and the error dialog shows code 0.
        if ((result == 0 && userInfo != null))
        {
            //  通知の数を減らす
            userInfo.SetItemBoxCheckNum(userInfo.ItemBoxCheckNum - 1);
            userInfo.SetItemBoxUpdateNum(userInfo.ItemBoxUpdateNum - 1);

            // Passes a non-empty message, so ItemDialog shows this text; closing the dialog
            // destroys this row.
            ItemDialog("アイテムを受け取りました");
        }
        else if (result == 2)
        {
            //  カードBOX満員画面
            GameUtility.OpenCardOverDialog(new ItemBoxSceneChangeInfo(), true);
        }
        else
        {
            CommonDialogController.DialogOption opt = new CommonDialogController.DialogOption();
            CommonDialogController.DialogButtonOption btn = new CommonDialogController.DialogButtonOption();
            btn.Text = "OK";
            btn.OnPushButton += (CommonDialogController target, CommonDialogController.DialogButtonOption opt_) =>
            {
                target.Close();
                return true;
            };
            opt.ButtonOptionList.Add(btn);

            // The result code goes into the last line; for example, result 5 shows
            // "[Error:5(PresentBar)]".
            CommonObject.OpenCommonDialog("通信に失敗しました。\n通信環境の良い場所で\n再度お試しください。\n[Error:" + result + "(PresentBar)]", opt);
        }
    }

	//	アイテムを受け取る瞬間
	public void ItemReceive()
	{
		//	受け取り通信
		if (presentData != null)
		{
            // Only rows with presentData send a request, and the reply goes to NotifyItemReceive.
            GameInfo gameInfo = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation;
            if (gameInfo != null) 
            {
                ItemBoxConnector connector = new ItemBoxConnector();
                if (connector != null)
                {
                    //  個別受領通信開始
                    UnityEngine.Debug.Log("個別受領通信開始");
                    // The request names the present by SendId, SendNo and ItemID, which only the
                    // item-box constructor of PresentData fills.
                    connector.SendItemBoxReceive(gameInfo, presentData.SendId, presentData.SendNo, presentData.ItemID, this.NotifyItemReceive);
                }
            }
		}
	}

	//	アイテムを受け取る時に使うダイアログ
	public void ItemDialog(string context)
	{
        // An empty context shows a fixed one-item message; any other text is shown as given. In
        // both cases the close button first destroys this row's GameObject, which takes effect
        // after the current frame. ItemBox.Update then sees the row as null and removes it.
        if (context == string.Empty)
        {
            CommonDialogController.DialogOption opt = new CommonDialogController.DialogOption();
            CommonDialogController.DialogButtonOption btn = new CommonDialogController.DialogButtonOption();
            btn.ButtonImageType = CommonDialogController.DialogButtonOption.ButtonType.NEGATIVE;
            btn.Text = "閉じる";
            btn.OnPushButton += (CommonDialogController target, CommonDialogController.DialogButtonOption opt_) =>
            {
                UnityEngine.Object.Destroy(base.gameObject);

                target.Close();
                return true;
            };
            opt.ButtonOptionList.Add(btn);

            CommonObject.OpenCommonDialog("アイテムを1件\n受け取りました。", opt);
        }
        else
        {
            CommonDialogController.DialogOption opt = new CommonDialogController.DialogOption();
            CommonDialogController.DialogButtonOption btn = new CommonDialogController.DialogButtonOption();
            btn.ButtonImageType = CommonDialogController.DialogButtonOption.ButtonType.NEGATIVE;
            btn.Text = "閉じる";
            btn.OnPushButton += (CommonDialogController target, CommonDialogController.DialogButtonOption opt_) =>
            {
                UnityEngine.Object.Destroy(base.gameObject);

                target.Close();
                return true;
            };
            opt.ButtonOptionList.Add(btn);

            CommonObject.OpenCommonDialog(context, opt);
        }
	}

    //----------------------------------------------------------------------------
    /*!
		@brief	キャンペーンコードの切り替え
	*/
    //----------------------------------------------------------------------------
    private void SetCampainData()
    {
        if (serialData != null)
        {
            SerialCode.CampaignCode = serialData.SerialCampaign;
        }
    }

    //  シリアルのボタンの場所を決める
    public void SetSerialButton()
    {
        if (serialData != null)
        {
            // Looks for a stored campaign code that appears inside this row's SerialCampaign. This
            // is a substring test, not equality: a stored "AB" matches a row campaign "XABY". The
            // first match sets the received state and returns.
            string[] InputCampaign = null;
            UserInfo userInfo = SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo;
            if (userInfo != null)
            {
                InputCampaign = userInfo.GetSerialCampain();
                if (InputCampaign != null)
                {
                    //  入力されたキャンペーンコードの中に、ボタンのキャンペーンコードが含まれていたら
                    for (int i=0; i<InputCampaign.Length; i++)
                    {
                        if (serialData.SerialCampaign.Contains(InputCampaign[i]))
                        {
                            //  テキストを変更
                            if (ButtonLabel != null)
                            {
                                ButtonLabel.text = "受取り済";
                            }

                            //  画像を更新
                            if (ButtonSprite != null)
                            {
                                ButtonSprite.spriteName = "030080003";
                            }

                            //  コライダーをOFFに
                            if (Colision != null)
                            {
                                Colision.SetActive(true);
                            }

                            return;
                        }
                    }
                }
            }
        }

        //  入力ボタンに戻す
        if (ButtonLabel != null)
        {
            // Reached when there is no serial data, no user, no stored codes or no match. In those
            // cases the button goes back to the input state, undoing any earlier received state.
            ButtonLabel.text = "入力";
        }

        if (ButtonSprite != null)
        {
            ButtonSprite.spriteName = "030080001";
        }

        if (Colision != null)
        {
            // Colision is deactivated here, the reverse of the received state.
            Colision.SetActive(false);
        }
    }

}
