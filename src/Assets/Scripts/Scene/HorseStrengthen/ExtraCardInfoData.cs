/*
 * Builds the help text for an enhancement-material card. Only when the card profile marks it as
 * HorseCardConvert does it list the names of the target horse cards from the extra table, add an
 * expiry date if one exists, and write the result to textLabel.
 */
using UnityEngine;

/// <summary>
/// 強化用カード情報を表示する
/// </summary>
public class ExtraCardInfoData : MonoBehaviour {

	// 表示場所
	public UILabel	textLabel;

	/// <summary>
	/// 強化用素材カードの説明文を設定する
	/// </summary>
	public void StartInitData(UserHorseCard targetCard) {
				
		if( this.textLabel != null )
		{

			CardProfileTable cardProfileTable  = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation.GetCardProfileTable();
			if( cardProfileTable != null )
			{
				//強化用素材の抜き取り
				int usefulness = cardProfileTable.GetInt( targetCard.CardID , CardProfileTable.ValueIntKey.Usefulness);
				if( usefulness == (int)CardProfileTable.CardUsefulness.HorseCardConvert )
				{
					
					// カードExtra情報テーブルの取得
					CardExtraTable tabel = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation.GetCardExtraTable();
					if(tabel !=  null)
					{
						//表示文章の初期化
						string setText = string.Empty;
						setText = "強化用素材カードです。\n本カード単独では使用できません。他の馬カードや素材カードと一緒に使用してください。\n\n使用条件:下記の馬に使用できます。\n\n";
						
						//対象馬カードの取得
						int[] homeHorseCardIds = tabel.GetTargetIDs( targetCard.CardID ); 
						// The label is left unchanged when there are no target IDs, so the text is
						// set only when at least one target exists.
						if( homeHorseCardIds != null && homeHorseCardIds.Length > 0 )
						{
							foreach( int targetHorseCardID in homeHorseCardIds ) 
							{
								string horseName = HorseTable.GetHorseName( (uint)targetHorseCardID );
								// Target IDs with no horse name are skipped without a placeholder
								// line.
								if( !string.IsNullOrEmpty( horseName ) ) {
									
									setText += horseName + "\n";
									
									
								}
							}
							
							System.DateTime expire;
							if(tabel.GetExpireDate(targetCard.CardID , out expire))
							{
								setText += "\n使用期限:" + expire.ToString("yyyy年M月d日");
							}
							
							this.textLabel.text =  setText;
						}
					}
				}
			}
		}
	}			
}
