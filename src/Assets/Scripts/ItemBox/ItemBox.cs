/*
 * Runs the item box screen. On start it requests the present list from the server and builds one
 * PresentBar row inside PresentList for each entry it receives. Rows alternate between the copy1
 * and copy2 templates and sit 200 units apart going downward. PresentBarList is the shared state:
 * the list callback appends to it, Update drops rows whose bars were destroyed and repacks the
 * rest, and the receive-all callback empties it before requesting a fresh list. Receiving
 * everything starts in ItemAllReceive, and the server's reply lands in NotifyItemBoxReceiveAll.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

//----------------------------------------------------------------------------
/*!
	@file	ItemBox.cs
	@brief	ItemBox
	@date	2013/12/10
*/
//----------------------------------------------------------------------------

public class ItemBox : MonoBehaviour
{
//	リストのオブジェクト
	public GameObject PresentList;
	/// <summary>
	/// Template for rows at even indices (0, 2, 4 ...); copy2 serves the odd indices. Start stops
	/// early when either template is unassigned.
	/// </summary>
	public PresentBar copy1;
    public PresentBar copy2;
	public UIPanel ScrollPanel;

	/// <summary>
	/// Rows currently shown, top to bottom. It stays null if Start exits early, and both Update and
	/// ItemAllReceive check for that.
	/// </summary>
	private List<PresentBar> PresentBarList = null;

    /// <summary>
    /// Update sets this when it removes a destroyed row and clears it at the end of the same
    /// Update, so it only carries state within one frame.
    /// </summary>
    private bool ListUpdate = false;
	private Vector3 ScrollPos;
	private Vector4 ScrollClipRange;

	//----------------------------------------------------------------------------
	/*!
		@file	Start
		@brief	モジュールスタート
		@param	
		@retval	
	*/
	//----------------------------------------------------------------------------
    private void Start()
    {
		// Without both templates no rows can be built, so setup stops here. PresentBarList stays
		// null and the scroll panel is left as it was.
		if (copy1 == null || copy2 == null)
		{
			return;
		}
		if (PresentBarList == null)
		{
			PresentBarList = new List<PresentBar>();
		}
		//	サスペンド前に通信完了してから、リストの更新をする
        GameInfo gameInfo = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation;
        if (gameInfo != null)
        {
            ItemBoxConnector connector = new ItemBoxConnector();
            if (connector != null)
            {
                //  プレゼントリスト取得開始
                UnityEngine.Debug.Log("プレゼントリスト取得開始");
                // The reply arrives later through NotifyItemBoxList. The scroll adjustment below
                // runs straight away without waiting for it.
                connector.SendItemBoxList(gameInfo, this.NotifyItemBoxList);
            }
        }

		ScrollPos = ScrollPanel.transform.localPosition;
		ScrollClipRange = ScrollPanel.clipRange;
		// Moves the clip centre by half the gap between 690 and the clip height w. For example, w
		// = 590 gives y += 50, and a w above 690 lowers y.
		ScrollClipRange.y += (690 - ScrollClipRange.w) / 2;

		Vector3 trans = ScrollPanel.transform.localPosition;
		trans.y = ScrollPos.y;
		ScrollPanel.transform.localPosition = trans;

		// Only the clip's y is replaced; x, z and w keep the panel's own values.
		Vector4 clip = ScrollPanel.clipRange;
		clip.y = ScrollClipRange.y;
		ScrollPanel.clipRange = clip;
    }

	//----------------------------------------------------------------------------
	/*!
		@file	NotifyItemBoxList
		@brief	リストの再構築
	*/
	//----------------------------------------------------------------------------
	private void NotifyItemBoxList(int result, List<PresentBar.PresentData> list)
	{
		// A nonzero result or a null list builds nothing and shows nothing. Rows are appended, not
		// replaced, so a rebuild must clear PresentBarList first, as the receive-all close handler
		// does.
		if (result == 0 && list != null)
		{
			for (int i=0; i<list.Count; i++)
			{
				PresentBar prefabCopy = null;

				//	下から順に、1,2,1,2を配置
				if (i % 2 == 0)
				{
					prefabCopy = copy1;
				}
				else
				{
					prefabCopy = copy2;
				}
				
				if (prefabCopy != null)
				{
					// The bar is spawned at Vector3.right, but that position is overwritten right
					// after reparenting.
					PresentBar copy = (PresentBar)Instantiate(prefabCopy, Vector3.right, Quaternion.identity);

					//	オブジェクトの設定を再度行う
					copy.gameObject.transform.parent = this.PresentList.transform;
					// Setting transform.parent keeps the world scale, so the local scale is reset
					// to 1 to match the parent's units.
					copy.gameObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
					// Index i goes to y = -200·i, so the third row (i = 2) sits at -400, and z is
					// -1 for every row. Update uses the same 200 step when it repacks.
					copy.gameObject.transform.localPosition = new Vector3(0.0f, i * -200, -1.0f);

					//	データだけ流す
					copy.SetPresentBar(list[i]);

					//	リスト追加
					PresentBarList.Add(copy);
				}
			}
		}
	}

	//----------------------------------------------------------------------------
	/*!
		@file	NotifyItemBoxReceiveAll
		@brief	全アイテムの受け取り
	*/
	//----------------------------------------------------------------------------
    private void NotifyItemBoxReceiveAll(int result, int recordNum)
    {
        // Result 0 means success and 2 means the card box is full. Any other value is shown as a
        // communication error with the code appended.
        if (result == 0)
        {
            // A success with zero records opens no dialog and leaves the list as it is.
            if (recordNum > 0)
            {
                //  プレゼントの取得枚数を減らす
                UserInfo userInfo = SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo;
                // Both counters drop by the number received. For example, check 5, update 5 and
                // recordNum 3 leave 2 and 2; no floor at zero is applied here.
                if (userInfo != null)
                {
                    //  見に行った時のリスト数取り出し、通知の数を減らす
                    userInfo.SetItemBoxCheckNum(userInfo.ItemBoxCheckNum - recordNum);
                    userInfo.SetItemBoxUpdateNum(userInfo.ItemBoxUpdateNum - recordNum);
                }

                //  全てアイテムの受け取りが完了したので、リストを作り直してSCROLLを初期化する
                CommonDialogController.DialogOption opt = new CommonDialogController.DialogOption();
                CommonDialogController.DialogButtonOption btn = new CommonDialogController.DialogButtonOption();
                btn.ButtonImageType = CommonDialogController.DialogButtonOption.ButtonType.NEGATIVE;
                btn.Text = "閉じる";
                // Closing the dialog triggers the rebuild. The rows are deactivated rather than
                // destroyed, so Update never sees them as null. The list is then emptied, and a
                // new list request refills it through NotifyItemBoxList.
                btn.OnPushButton += (CommonDialogController target, CommonDialogController.DialogButtonOption opt_) =>
                {
                    target.Close();

                    //  リストをクリアする
                    for (int i=0; i<PresentBarList.Count; i++)
                    {
                        PresentBarList[i].gameObject.SetActive(false);
                    }
                    PresentBarList.Clear();

                    GameInfo gameInfo = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation;
                    if (gameInfo != null)
                    {
                        ItemBoxConnector connector = new ItemBoxConnector();
                        if (connector != null)
                        {
                            //  プレゼントリスト取得開始
                            UnityEngine.Debug.Log("プレゼントリスト取得開始");
                            connector.SendItemBoxList(gameInfo, this.NotifyItemBoxList);
                        }
                    }
                    return true;
                };

                opt.ButtonOptionList.Add(btn);
                // The message starts with the count, so recordNum 3 puts "3件" on the first line.
                CommonObject.OpenCommonDialog(recordNum + "件\n受け取りました。", opt);
            }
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
            // "[Error:5(itembox)]".
            CommonObject.OpenCommonDialog("通信に失敗しました。\n通信環境の良い場所で\n再度お試しください。\n[Error:" + result + "(itembox)]", opt);
        }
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
		//	nullチェック
		if (PresentBarList != null)
		{
			// A bar destroyed elsewhere, such as by PresentBar.ItemDialog after a single receive,
			// compares equal to null in Unity and is dropped here.
			for (int i=0; i<PresentBarList.Count; i++)
			{
				if (PresentBarList[i] == null)
				{
					PresentBarList.RemoveAt(i);
					ListUpdate = true;
				}
			}
		}

		//	アイテム削除によりアップデート有
		if (ListUpdate)
		{
			// Repacks the remaining rows from y = 0 downward in steps of 200. With three rows left
			// they land at 0, -200 and -400, keeping their x and z.
			float pos = 0;
			for (int i=0; i<PresentBarList.Count; i++)
			{
                if (PresentBarList[i] != null)
                {
                    Vector3 trans = PresentBarList[i].transform.localPosition;
                    PresentBarList[i].transform.localPosition = new Vector3(trans.x, pos, trans.z);
                    pos -= 200;
                }
			}
		}

		ListUpdate = false;
	}

	//----------------------------------------------------------------------------
	/*!
		@file	OnGUI
		@brief	GUIを扱う
		@param	なし
		@retval	なし
	*/
	//----------------------------------------------------------------------------
	private void OnGUI()
	{
		
	}

	//	ギャロップchボタンを押した時の処理
	private void	nextGallopCh()
	{
		//	ギャロップチャンネルページを開く
		SceneChanger.ChangeScene("GallopCh");
	}

	//	ゲームガイドのボタンを押した時の処理
	private void Push_Notice()
	{
        WebBrowserConnector connector = new WebBrowserConnector();
        if (connector != null)
        {
            connector.OpenGameGuideWeb();
        }
	}

	//	戻るボタンを押した時の処理
	private void	BackButtom()
	{
		SceneChanger.ChangeScene("HomeScreen");
	}

	//	全て受け取るボタンを押した時の処理
	private void	ItemAllReceive()
	{
		//	何もない時の処理
		if (PresentBarList != null && PresentBarList.Count <= 0)
		{
            // Reached only when the list exists and is empty. A null list skips this dialog and
            // still sends the request below.
            CommonDialogController.DialogOption opt = new CommonDialogController.DialogOption();
            CommonDialogController.DialogButtonOption btn = new CommonDialogController.DialogButtonOption();
            btn.Text = "OK";
            btn.OnPushButton += (CommonDialogController target, CommonDialogController.DialogButtonOption opt_) => 
            {
                target.Close();
                return true;
            };
            opt.ButtonOptionList.Add(btn);

            CommonObject.OpenCommonDialog("全て受け取り済みです。", opt);
			return;
		}

        GameInfo gameInfo = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation;
        if (gameInfo != null)
        {
            ItemBoxConnector connector = new ItemBoxConnector();
            if (connector != null)
            {
                //  全件受け取り通信開始
                UnityEngine.Debug.Log("プレゼントリスト取得開始");
                // The reply goes to NotifyItemBoxReceiveAll, which lowers the user's counters and
                // rebuilds the list.
                connector.SendItemBoxReceiveAll(gameInfo, this.NotifyItemBoxReceiveAll);
            }
        }
	}
}
