using UnityEngine;

/// <summary>
/// WIN5 レース用のレースコネクタ.
/// 自分のカードではなくレースの馬 (馬番) に乗るので、開始では馬番を、結果 (強制優勝も) では着順と獲得P (着順P+技術P) を送る.
/// レース開始の応答から自分の馬の人気（pop）を受け取る.
/// </summary>
public class WinFiveRaceConnector : RaceConnector
{
    /// <summary>
    /// WIN5 レースでの自分の馬の人気
    /// </summary>
    public static int userPopularity = 1;

    /// <summary>
    /// レース開始通信 (乗る馬の馬番 u)
    /// </summary>
    public override void SendRaceStart( UserInfo userInfo, GameInfo gameInfo )
    {
        if ( ( userInfo == null ) || ( gameInfo == null ) )
        {
            Assertion.Assert( false );
            return;
        }
        if ( bSend )
        {
            return;
        }

        gameInfo.CancelDropCardId();

        WWWFormWrapper newRace = GetRaceStartForm( userInfo, gameInfo );
        newRace.Add( "t", RaceTable.GetRaceTitleNameInRace( (uint)gameInfo.GetRaceID() ) );
        newRace.Add( "c", "-1" );  // 自分のカードは出さない
        newRace.Add( "n", string.Empty + gameInfo.Racenum );
        newRace.Add( "g", "0" );
        newRace.Add( "u", string.Empty + gameInfo.GetSelectUmaban( false ) );
        newRace.Add( "racemode", gameInfo.GetSceneCheck().ToString() );

        bConnectComplete = false;
        SendHttp( "race.php", newRace, ReceiveRaceStart, false );
        bSend = true;
    }

    public override ConnectInformation.ConnectResultType ReceiveRaceStart( ConnectResult result )
    {
        if ( result.ResultType == ConnectInformation.ConnectResultType.SUCCEEDED )
        {
            DataAccesser accesser = MakeAccesserByte( result );
            if ( accesser != null )
            {
                userPopularity = accesser.GetInt( "pop", userPopularity );
            }
        }
        return base.ReceiveRaceStart( result );
    }

    /// <summary>
    /// レース終了通信 (着順 j、馬番 u、獲得P p)
    /// </summary>
    public override void SendRaceResult( UserInfo userInfo, GameInfo gameInfo, NotifyEnd notifyFunc )
    {
        if ( ( userInfo == null ) || ( gameInfo == null ) )
        {
            Assertion.Assert( false );
            return;
        }
        if ( bSendResult )
        {
            return;
        }

        notifyEnd = notifyFunc;

        WWWFormWrapper newRaceResult = GetRaceResultForm( userInfo, gameInfo );
        newRaceResult.Add( "t", RaceTable.GetRaceTitleNameInRace( (uint)gameInfo.GetRaceID() ) );

        CRsRaceInitData intData = CRsRaceInitData.Instance();
        int rank = intData.GetResultRank( intData.GetPlayerID() );
        newRaceResult.Add( "j", string.Empty + rank );
        newRaceResult.Add( "n", string.Empty + gameInfo.Racenum );
        newRaceResult.Add( "r", string.Empty + CRideGrading.GetTotalGradePoint( gameInfo.GetSelectUmaban() - 1 ) );
        newRaceResult.Add( "u", string.Empty + gameInfo.GetSelectUmaban( false ) );
        newRaceResult.Add( "p", string.Empty + ( userInfo.RankPoint + userInfo.TechniquePoint ) );
        newRaceResult.Add( "racemode", gameInfo.GetSceneCheck().ToString() );

        SendHttp( "race.php", newRaceResult, ReceiveRaceResult, true );
        bSendResult = true;
    }

    /// <summary>
    /// 強制優勝通信 (チュートリアル中の一着扱い. 馬番 u と獲得P p も送る)
    /// </summary>
    public override void SendRaceForceVictory( UserInfo userInfo, GameInfo gameInfo )
    {
        if ( ( userInfo == null ) || ( gameInfo == null ) )
        {
            Assertion.Assert( false );
            return;
        }
        if ( bSendResult )
        {
            return;
        }

        WWWFormWrapper newRaceResult = GetRaceResultForm( userInfo, gameInfo );
        newRaceResult.Add( "t", RaceTable.GetRaceTitleNameInRace( (uint)gameInfo.GetRaceID() ) );
        newRaceResult.Add( "n", string.Empty + gameInfo.Racenum );
        newRaceResult.Add( "r", string.Empty + CRideGrading.GetTotalGradePoint( gameInfo.GetSelectUmaban() - 1 ) );
        newRaceResult.Add( "j", "0" );
        newRaceResult.Add( "u", string.Empty + gameInfo.GetSelectUmaban( false ) );
        newRaceResult.Add( "p", string.Empty + ( userInfo.RankPoint + userInfo.TechniquePoint ) );
        newRaceResult.Add( "racemode", gameInfo.GetSceneCheck().ToString() );

        SendHttp( "race.php", newRaceResult, false, true );
        bSendResult = true;
    }
}
