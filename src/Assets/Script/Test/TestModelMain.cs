/*
 * Compares two prefabs by instantiating ModelCount copies of each under separate parent objects
 * and showing only one group at a time. Update counts frames and sums elapsed time for the active
 * group. OnGUI offers a button that swaps the groups and resets the newly active group's counters,
 * then shows frames, seconds and their ratio.
 */
using UnityEngine;

public class TestModelMain : MonoBehaviour {
	public int ModelCount = 100;
	public GameObject[] prefab = new GameObject[ 2 ];
	
	
	// 0か1。
	protected int currentIndex = 0;
	
	protected GameObject[] parent = new GameObject[ 2 ];
	
	protected Rect localRect = Rect.MinMaxRect(0,0,0,0);
	
	/// <summary>
	/// Index 0 and 1 of parent, passTime and count belong to the matching prefab; currentIndex
	/// picks which pair Update writes to.
	/// </summary>
	protected float[] passTime = new float[ 2 ];
	protected int[]   count = new int[ 2 ];

	/// <summary>
	/// Walks source and target in step, copying source's renderer materials into target's
	/// sharedMaterials at each level. Children are paired by index, so source needs at least as
	/// many children as target at every level.
	/// </summary>
	protected void reapplySharedMaterial( GameObject source, GameObject target )
	{
		if( target.renderer != null )
		{
			target.renderer.sharedMaterials = source.renderer.materials;
			Debug.Log( "reset sharedMaterial" );
		}

		int childCount = target.transform.childCount;		
		for( int i = 0; i < childCount; ++i )
		{
			reapplySharedMaterial( source.transform.GetChild(i).gameObject, target.transform.GetChild(i).gameObject );
		}
	}


	void Start () {

		parent[ 0 ] = new GameObject( "parent0" ); 
		parent[ 0 ].transform.parent = this.gameObject.transform;
			
		parent[ 1 ] = new GameObject( "parent1" ); 
		parent[ 1 ].transform.parent = this.gameObject.transform;
		
		
		int modelCount = ModelCount;
		
		for( int j = 0; j < 2; ++j ) {
			for( int i=0; i < modelCount; ++i ) {
				// An empty prefab slot leaves its parent with no children rather than failing.
				if( prefab[j] != null ) {
					GameObject instance = GameObjectUtility.Instantiate( prefab[j] );
					instance.name = "object"+i;
					instance.transform.parent = parent[ j ].transform;
				}
			}
		}
		
		parent[ 0 ].SetActive( true );
		parent[ 1 ].SetActive( false );
	}
	
	// Update is called once per frame
	void Update () {
		++count[ currentIndex ];
		passTime[ currentIndex ] += Time.deltaTime;
	}
	void OnGUI(){
		localRect.x = 0;
		localRect.y = 0;
		localRect.width = 100;
		localRect.height = 50;
		
		string text = parent[0].activeSelf ? "To 2": "To 1";
		if( GUI.Button( localRect, text ) ) {
			if( parent[0].activeSelf ) {
				parent[0].SetActive( false );
				parent[1].SetActive( true );
				currentIndex = 1;
			} else {
				parent[0].SetActive( true );
				parent[1].SetActive( false );
				currentIndex = 0;
			}
			
			passTime[currentIndex] = 0.0f;
			count[currentIndex] = 0;
		}
		
		localRect.y = 100;
		localRect.width = 200;
		
		// The ratio is the average frames per second, e.g. 600 frames over 10 seconds shows 60.
		// Right after a switch both values are zero, giving NaN until Update runs.
		GUI.Label( localRect, string.Format("{0}:{1} ({2})", count[currentIndex], passTime[currentIndex], (float)count[currentIndex]/passTime[currentIndex]) );
	}
}
