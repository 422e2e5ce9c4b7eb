/*
 * Drives a manual animation test with two model slots, where every per-slot array is indexed by
 * the same slot number 0 or 1. Update watches the prefabs assigned in the inspector and, when one
 * changes, builds a new model under this object and swaps it into the slot. OnGUI shows a clip
 * name field, a bone number field and a play button for each slot. It also shows cross-fade rows
 * that always drive slot 0's model, and a button that toggles screen orientation.
 */
using UnityEngine;

/// <summary>
/// テスト用
/// </summary>
public class TestMotionMain : MonoBehaviour {
	public GameObject[] TargetPrefabModel = new GameObject[2]; 
	public Transform  TargetBone;
	
	protected string[] AnimationName = new string[2];
	protected string[] BoneNumber = new string[2];
	protected string BoneAnimationName = string.Empty;
	
	protected string[] CrossFadeAnimationName = new string[2];
	protected string[] CrossFadeBoneNumber = new string[2];
	
	protected GameObject[] CurrentModelObject = new GameObject[2];
	
	/// <summary>
	/// Last prefab built for each slot, compared by reference so that only an inspector change
	/// triggers a rebuild; it starts null, so a prefab assigned before play is built on the first
	/// Update.
	/// </summary>
	protected GameObject[] LocalTargetPrefabModel = new GameObject[2];
	
	/// <summary>
	/// 前のobjectを消して指定のオブジェクトを設定する
	/// </summary>
	/// <param name='target'>
	/// Target.
	/// </param>
	protected void SetModel( int index, GameObject target )
	{
		// The old instance is destroyed before the new one is stored; a null target only empties
		// the slot.
		if( CurrentModelObject[index] != null )
		{
			Destroy( CurrentModelObject[index].gameObject );
			CurrentModelObject[index] = null;
		}
		if( target != null )
		{
			target.transform.parent = this.gameObject.transform;
			CurrentModelObject[index] = target;
		}
	}
	
	// Use this for initialization
	void Start () {
		// The loop uses AnimationName's length to fill all four text arrays, which relies on them
		// all having two entries.
		for( int i=0;i<AnimationName.Length;++i )
		{
			AnimationName[i] = string.Empty;
			BoneNumber[i] = string.Empty;
			CrossFadeAnimationName[i] = string.Empty;
			CrossFadeBoneNumber[i] = string.Empty;
		}
	}
	
	// Update is called once per frame
	void Update () {
		for( int i=0;i < TargetPrefabModel.Length; ++i )
		{
			if( TargetPrefabModel[i] != LocalTargetPrefabModel[i] )
			{
				SetModel( i, ModelObject.CreateObject( TargetPrefabModel[i], this.gameObject ).gameObject );
				LocalTargetPrefabModel[i] = TargetPrefabModel[i];
			}
	
		}
	}
	
	void OnGUI()
	{
		GUI.Label( new Rect( 50,50,400,50 ), "Drag model prefab to [Target Prefab Model] on inspector" );
		
		if( TargetPrefabModel != null )
		{
			GUI.Label( new Rect( 50,75,400,50 ), "Enter animation clip name on EditBox" );
			for( int i=0;i<AnimationName.Length;++i )
			{
				AnimationName[i] = GUI.TextField( new Rect( 50,100 + (i*50),200,50 ), AnimationName[i] );
				BoneNumber[i] = GUI.TextField( new Rect( 250,100+(i*50),100,50 ), BoneNumber[i] );
				
				
				if( GUI.Button( new Rect( 350,100+(i*50),100,50 ), "play motion" ) )
				{
					if( !string.IsNullOrEmpty( AnimationName[i] ) && CurrentModelObject[i] != null )
					{
						ModelObject obj = CurrentModelObject[i].GetComponent<ModelObject>();
						if( obj != null )
						{
							int boneNumber = 0;
							// An empty field leaves 0, so the bone overload gets bone 0; text that
							// fails to parse, such as "abc", becomes -1 and selects the overload
							// without a bone, as does a typed "-1".
							if( !string.IsNullOrEmpty( BoneNumber[i] ) 
							   && !int.TryParse( BoneNumber[i], out boneNumber ) )
							{
								boneNumber = -1;
							}
							if( boneNumber == -1 )
							{
								obj.SetModelAnimation( AnimationName[i] );
							}
							else
							{
								obj.SetModelAnimation( AnimationName[i], boneNumber );
							}
							
							obj.SetLooping( true );
							Debug.Log( "animlength:"+obj.GetAnimLength( 1 ) );
						}
					}
				}
			}
			
			for( int i=0;i<CrossFadeAnimationName.Length;++i )
			{
				CrossFadeAnimationName[i] = GUI.TextField( new Rect( 50,250 + (i*50),200,50 ), CrossFadeAnimationName[i] );
				CrossFadeBoneNumber[i] = GUI.TextField( new Rect( 250,250+(i*50),100,50 ), CrossFadeBoneNumber[i] );
				
				// Every cross-fade row targets slot 0's model, whichever row index i is pressed.
				if( GUI.Button( new Rect( 350,250+(i*50),100,50 ), "fade animation" ) && CurrentModelObject[0] != null )
				{
					ModelObject obj = CurrentModelObject[0].GetComponent<ModelObject>();
					if( obj != null )
					{
						int boneNumber = 0;
						if( !string.IsNullOrEmpty( CrossFadeBoneNumber[i] ) 
						   && !int.TryParse( CrossFadeBoneNumber[i], out boneNumber ) )
						{
							boneNumber = -1;
						}
						if( boneNumber == -1 )
						{
							obj.SetCrossFadeAnimation( CrossFadeAnimationName[i] );
						}
						else
						{
							obj.SetCrossFadeAnimation( CrossFadeAnimationName[i], boneNumber );
						}
						
						obj.SetLooping( true );
						Debug.Log( "animlength:"+obj.GetAnimLength( 1 ) );
					}
				}
			}
		}

		// The label names the next orientation; Portrait goes to LandscapeLeft, and any other
		// orientation, upside-down or auto-rotation included, goes back to Portrait.
		string nextOriantation = "to " + (Screen.orientation == ScreenOrientation.Portrait ? "Landscape" : "Portrait");
		if( GUI.Button( new Rect( 50,400, 100, 80), nextOriantation ) ) {
			Debug.Log( "push " + Screen.orientation.ToString() );
			
			switch( Screen.orientation ) {
			case ScreenOrientation.Portrait:
				Screen.orientation = ScreenOrientation.LandscapeLeft;
				break;
			default:
				Screen.orientation = ScreenOrientation.Portrait;
				break;
			}
			
			Debug.Log( "push result" + Screen.orientation.ToString() );
		}
	}
}
