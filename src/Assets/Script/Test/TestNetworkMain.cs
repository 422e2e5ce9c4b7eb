/*
 * Sends a test request to the server status endpoint in either JSON or MessagePack form and logs a
 * few fields of the reply. The pressed button decides the form's encoding flag, the expected
 * result type and the deserializer. That deserializer is kept in a field so the receive callback
 * can decode the reply.
 */
using UnityEngine;

/// <summary>
/// テスト用
/// </summary>
public class TestNetworkMain : MonoBehaviour {
	public WWWObject wwwObject;
	
	protected Deserializer dataDeserializer;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnGUI(){
		if( wwwObject != null ) {
			bool isJson = GUILayout.Button("connect(Json)" );
			bool isMsgPack = GUILayout.Button("connect(MsgPack)" );
			if( isJson || isMsgPack ) {
				WWWFormWrapper form = new WWWFormWrapper();
				// BYTE is only a starting value; one of the two branches below always runs,
				// because this block is entered only after a button press.
				ConnectInformation.ResultDataType resultDataType = ConnectInformation.ResultDataType.BYTE;
				if( isJson ) {
					form.Add( "e", "j" );
					dataDeserializer = new JsonDeserializer();
					resultDataType = ConnectInformation.ResultDataType.TEXT;
				} else if( isMsgPack ) {
					form.Add( "e", "m" );
					dataDeserializer = new MsgPackDeserializer();
					resultDataType = ConnectInformation.ResultDataType.BYTE;
				}
				
				ConnectInformation cpnnectInfo = new ConnectInformation(resultDataType, form, ConnectorBase.CommonCheckFlag.JUMP );
				cpnnectInfo.url = new ConnectorBase().GetFirstFixedURL() + "GetServerStatus.php";
				cpnnectInfo.SetReceiveEvent(OnTestReceive);
				wwwObject.StartConnect( cpnnectInfo );
			}
		}
	}
	protected ConnectInformation.ConnectResultType OnTestReceive( ConnectResult result )
	{
		Debug.Log( "result:" + result.ResultType + " " + result.ResultText );

		DeliveryData data = result.ResultData;
		
		
		// Uses the deserializer from the most recent press, so pressing the other button before a
		// reply arrives decodes that reply in the newer button's format.
		DictionaryAccesser accesser = new DictionaryAccesser( dataDeserializer.Deserialize( data ) );
		
		string[] keyArray = new string[] {
			"svtime","sv0ip","sv0dir","sv0live"
		};
		
		for( int i = 0; i < keyArray.Length; ++i ) {
			// Keys missing from the reply are logged as empty strings through the default
			// argument.
			Debug.Log( keyArray[i] + ":" + accesser.GetString( keyArray[i], string.Empty ));
		}
		
		return ConnectInformation.ConnectResultType.END;
	}


}
