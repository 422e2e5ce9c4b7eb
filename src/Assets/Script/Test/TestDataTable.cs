/*
 * Loads three card tables from resource paths and logs each one's ToString output at startup. Each
 * table lives only in a local variable of Start.
 */
using UnityEngine;

/// <summary>
/// 動作確認用
/// </summary>
public class TestDataTable : MonoBehaviour {
	void Start() {
		// One flag is passed to every Load call, so all three tables load in the same mode.
		bool isTableMod = true;

		CardBaseFHTable cardBaseFHTable = new CardBaseFHTable();
		cardBaseFHTable.Load( "Table/CardBaseFH", isTableMod );
		Debug.Log(cardBaseFHTable.ToString());
		
		CardEvolutionTable cardEvolutionTable = new CardEvolutionTable();
		cardEvolutionTable.Load( "Table/Share/CardEvolution", isTableMod );
		Debug.Log(cardEvolutionTable.ToString());
		
		CardProfileTable cardProfileTable = new CardProfileTable();
		cardProfileTable.Load( "Table/Share/CardProfile", isTableMod );
		Debug.Log(cardProfileTable.ToString());
		
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
