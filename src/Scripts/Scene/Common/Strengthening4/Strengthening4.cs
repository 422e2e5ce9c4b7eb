/*
 * Shows the numbers before and after a card strengthening and plays the effects for each step,
 * polling flags on the Strengthening1 component found on MyObj. Start records the card's level and
 * its turf and dirt base strength from GameData.CardCheckInfo. Update spawns a level-up effect and
 * plays a sound each time LvupCheck is raised. StrengtheningAfter fills the after labels and then
 * either ends the effect or opens the result panel.
 */
using UnityEngine;

public class Strengthening4 : MonoBehaviour {

    private GameInfo GameData;
	public GameObject MyObj;
	public GameObject HorceTex;
	public UITexture CardTex;
	public TweenScale Cardkuchi;
	/// <summary>
	/// カードの光
	/// </summary>
	public TweenAlpha Cardglor;
	public TweenAlpha CardTexglor;

	public GameObject LvupOyaObj;
	public GameObject LvupObj;

	public UISprite Mater;
	public TweenAlpha MaterMax;//強化素材
	public GameObject ObjCardLv;
	public GameObject ObjTurf;
	public GameObject ObjDirt;

	public GameObject AfterData;

	//label表示用
	public UILabel BeforeCardLvLabel;
	public UILabel BeforeTurfLabel; 
	public UILabel BeforeDirtLabel;

	public UILabel AfterCardLvLabel;
	public UILabel AfterTurfLabel; 
	public UILabel AfterDirtLabel;

    private Strengthening1 StrengData;
	
	/// <summary>
	/// Ring of up to ten spawned level-up effects, indexed by objnum; objdist becomes true once the
	/// ring has wrapped once.
	/// </summary>
	private GameObject[] RetObj;

	private int objnum;
	private bool objdist;

	private int beforelv;


    private void Start() {
        GameData = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation;
		StrengData = MyObj.GetComponent<Strengthening1> ();
		CardTex = HorceCardTexture.SetSpriteCardImage (CardTex, GameData.CardCheckInfo.ImageFileNo, 1);

		RetObj = new GameObject[10];
		objnum = 0;
		objdist = false;

		// Kept so StrengtheningAfter can tell whether the level changed during the strengthening.
		beforelv = GameData.CardCheckInfo.Level;

		FreeHandy FH = new FreeHandy (new FreeHandy.InitData () {
			userHorseCard = GameData.CardCheckInfo,
           
		});

		BeforeCardLvLabel.text = beforelv + " →";
		BeforeTurfLabel.text = FH.getBaseStrength (true) + " →";
		BeforeDirtLabel.text = FH.getBaseStrength (false) + " →";
    }

	private void Update(){

		//エフェクトに合わせて数字の変動処理
		if(StrengData.LvupCheck){
			// Cleared right away, so one raised flag spawns exactly one effect and one sound.
			StrengData.LvupCheck = false;
			RetObj[objnum] = (GameObject)Instantiate(LvupObj, Vector3.right, Quaternion.identity);
			RetObj[objnum].transform.parent = LvupOyaObj.transform;
			RetObj[objnum].transform.localScale = new Vector3 (1f, 1f, 1f);
			RetObj[objnum].transform.localPosition = new Vector3 (0, 70, 0);
			RetObj[objnum].SetActive(true);
			objnum ++;

			// After the tenth spawn, objnum wraps to 0. From then on, the slot that will be reused
			// next is destroyed each time, so nine effects stay alive. For example, the tenth
			// spawn destroys the first one.
			if(objnum == 10){ objnum = 0;	objdist = true;}
			if(objdist){ Destroy(RetObj[objnum]);}
			//強化素材の変更
			MaterMax.enabled = true;
			MaterMax.Reset ();

			//カードレベルアップ時
			if(GameData.FocusHorseCard.Level == GameData.CardCheckInfo.Level)
			{
				GRSPSoundPlayer.PlaySE(GRSPSoundPlayer.SE.GSP_LEVELUP_HORSE, 100, false);
			}
			//カードレアリティアップ時
			else
			{
				GRSPSoundPlayer.PlaySE(GRSPSoundPlayer.SE.GSP_RAITING, 100, false);
			}
		}

		//終了時
		if (StrengData.ProductionStart) {
			// The card image is shown once Strengthening1 has started its production and that
			// production is no longer running.
			if (!StrengData.Production) HorseSetActive ();
		}
	}

	//全部を終了させるタイミング
	private void StrengtheningAfter(){
					FreeHandy FH = new FreeHandy (new FreeHandy.InitData () {
						userHorseCard = GameData.CardCheckInfo,
						
					});//生成
					AfterCardLvLabel.text = "" + GameData.CardCheckInfo.Level;
					AfterTurfLabel.text = "" + FH.getBaseStrength (true);
					AfterDirtLabel.text = "" + FH.getBaseStrength (false);

					// An unchanged level means only experience was gained, so the effect simply
					// ends. A changed level calls toturialData and shows the after panel, which
					// closesBottum later hides.
					if (beforelv == GameData.CardCheckInfo.Level) {
                    StrengData.ExpEffectEnd();
				//前の物と等しくなかったら強化要素が揃っている
					}else{
						StrengData.toturialData ();

						AfterData.SetActive(true);
					}
	}

	//ボタンを押したら消す
	void closesBottum(){
		StrengData.ExpEffectEnd ();
		AfterData.SetActive (false);
	}

	void CardkuchiEndScale(){
		Cardkuchi.duration = 0.4f;
		Cardkuchi.Toggle ();

		Cardglor.delay = 0.4f;
		Cardglor.Toggle ();
	}

	void PlaySe()
	{
		GRSPSoundPlayer.PlaySE(GRSPSoundPlayer.SE.GSP_LEVELUP_HORSE01, 100, false);
	}

	public void HorseSetActive()
	{
		HorceTex.SetActive (true);
	}
}
