using UnityEngine;

/// <summary>
/// WIN5 レース用のレースコネクタ.
/// レース開始の応答から自分の馬の人気（pop）を受け取る.
/// </summary>
public class WinFiveRaceConnector : RaceConnector
{
    /// <summary>
    /// WIN5 レースでの自分の馬の人気
    /// </summary>
    public static int userPopularity = 1;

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
}
